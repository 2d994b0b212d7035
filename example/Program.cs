using System;
using CommonService.PubData;
using CommonService.Utils.Common;
using PrilaTix.Proc;

namespace Example
{
    /// <summary>
    /// The back end's part: reads one cashier request as JSON (first argument, else standard
    /// input), passes it to PosProc.General, and prints what comes back as JSON.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string json = args.Length > 0 ? args[0] : Console.In.ReadToEnd();
            object resObj;
            MsgInfo msgInfo;
            bool result = PosProc.General(JsonHelper.FromJson<object>(json), out resObj, out msgInfo);
            Console.WriteLine(JsonHelper.ToJson(new { result, resObj, msgInfo }));
        }
    }
}
