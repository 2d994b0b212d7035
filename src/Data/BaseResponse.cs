namespace PrilaTix.Data
{
   /// <summary>
   /// Common reply fields. return_code here is an int, unlike the string codes used by
   /// MakeResponse.
   /// </summary>
   public  class BaseResponse
    {
        /// <summary>
        /// 请求结果0失败1成功
        /// </summary>
        public int return_code;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string return_msg;

        /// <summary>
        /// 错误码
        /// </summary>
        private string error_code;

        /// <summary>
        /// 错误描述
        /// </summary>
        private string error_msg;

        /// <summary>
        /// 验签
        /// </summary>
        public string sign;

        public string Error_code { get => error_code; set => error_code = value; }
        public string Error_msg { get => error_msg; set => error_msg = value; }
    }
}
