/*
 * Holds the result of a charge request. AndroidChannelAgent's onCharge fills it from the Java
 * charge object and passes it to the game's charge callback on the main thread.
 */
namespace Nirvana
{
    /// <summary>
    /// 充值。
    /// </summary>
	public class ChargeData
	{
        #region Field

		/// <summary>
		/// Each string starts as string.Empty, but onCharge overwrites every one of these with
		/// whatever its Java getter returns.
		/// </summary>
		private string sessionId = string.Empty;
		private string sessionType = string.Empty;
		private string openId = string.Empty;
		private string openKey = string.Empty;
		private string payToken = string.Empty;
		private string pf = string.Empty;
		private string pfKey = string.Empty;
		private string url = string.Empty;
		private string timeStamp = string.Empty;
		private string error = string.Empty;
		private string orderId = string.Empty;
		private string productId = string.Empty;

        #endregion

		public ChargeData()
		{}

        // 充值返回参数名称不属于Nirvana的标准
        #region Property

        public string SessionId
		{
			// Like every setter here, this is internal: the object is filled inside this assembly
			// and only read by game code.
			get { return sessionId; }
			internal set { sessionId = value; }
		}

		public string SessionType
		{
			get { return sessionType; }
			internal set { sessionType = value; }
		}

		public string OpenId
		{
			get { return openId; }
			internal set { openId = value; }
		}

		public string OpenKey
		{
			get { return openKey; }
			internal set { openKey = value; }
		}

		public string PayToken
		{
			get { return payToken; }
			internal set { payToken = value; }
		}

		public string Pf
		{
			get { return pf; }
			internal set { pf = value; }
		}

		public string PfKey
		{
			get { return pfKey; }
			internal set { pfKey = value; }
		}

		public string Url
		{
			get { return url; }
			internal set { url = value; }
		}

		public string TimeStamp
		{
			get { return timeStamp; }
			internal set { timeStamp = value; }
		}

		public string OrderId
		{
			get { return orderId; }
			internal set { orderId = value; }
		}

        public string Error
        {
            get { return error; }
            internal set { error = value; }
        }

		public string ProductId
		{
			get { return productId; }
			internal set { productId = value; }
		}

        /// <summary>
        /// Has no initial value, so it is null until onCharge assigns it.
        /// </summary>
        public string[] DynamicParams
        {
            get;
            internal set;
        }

        #endregion
    }
}
