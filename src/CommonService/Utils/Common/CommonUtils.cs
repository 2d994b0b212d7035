using System;

namespace CommonService.Utils.Common
{
    public class CommonUtils
    {
        /// <summary>
        /// Reads an amount, rounded to 2 decimal places. An empty string gives 0.
        /// </summary>
        public static decimal StringToMoney(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }
            return Math.Round(decimal.Parse(s), 2);
        }
    }
}
