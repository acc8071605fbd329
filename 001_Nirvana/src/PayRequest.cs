/*
 * Holds the parameters of a payment request. Game code sets its properties and passes it to
 * ChannelAgent.Pay, and AndroidChannelAgent then copies the values one by one into a Java
 * PayRequest through its setters. ToJson and CreateFromJson round-trip the serialized fields
 * through Unity's JsonUtility, and PayData.ToString uses ToJson to print a request.
 */
namespace Nirvana {
	using UnityEngine;
	/// <summary>
	///载SDK 支付接口的参数类。
	/// </summary>
	[System.Serializable]
	public sealed class PayRequest {

		#region Field
		[SerializeField]private string orderId;
		[SerializeField]private string productId;
		[SerializeField]private int count;
		/// <summary>
		/// Plain ints, passed unchanged to the Java SetMoneyAmount and SetCurrencyAmount setters.
		/// </summary>
		[SerializeField]private int moneyAmount;
		[SerializeField]private int currencyAmount;
		[SerializeField]private string productName;
		[SerializeField]private string productDescription;
		[SerializeField]private string currencyName;
		/// <summary>
		/// Serialized with the other fields, so JsonUtility writes it into ToJson output as its
		/// integer value.
		/// </summary>
		[SerializeField]private PayType type;
		#endregion

		public PayRequest() { }

		#region Property

		public PayType Type
		{
			get { return type; }
			set { type = value; }
		}

		public string OrderId
		{
			get { return orderId; }
			set { orderId = value; }
		}

		public string ProductId
		{
			get { return productId; }
			set { productId = value; }
		}

		/// <summary>
		/// 购买的数量。
		/// </summary>
		public int Count
		{
			get { return count; }
			set { count = value; }
		}

		/// <summary>
		/// 本次交易的总金额。
		/// </summary>
		public int MoneyAmount
		{
			get { return moneyAmount; }
			set { moneyAmount = value; }
		}

		/// <summary>
		/// 本次购买的游戏币数量。
		/// </summary>
		public int CurrencyAmount
		{
			get { return currencyAmount; }
			set { currencyAmount = value; }
		}

		/// <summary>
		/// 商品名称。
		/// </summary>
		public string ProductName
		{
			get { return productName; }
			set { productName = value; }
		}

		/// <summary>
		/// 商品描述。
		/// </summary>
		public string ProductDescription
		{
			get { return productDescription; }
			set { productDescription = value; }
		}

		/// <summary>
		/// 游戏币名称。
		/// </summary>
		public string CurrencyName
		{
			get { return currencyName; }
			set { currencyName = value; }
		}

		#endregion

		#region Method

		/// <summary>
		/// Writes only the SerializeField fields, keyed by field name, for example orderId rather
		/// than OrderId; CreateFromJson expects the same names.
		/// </summary>
		internal string ToJson()
		{
			return JsonUtility.ToJson (this);
		}

		internal static PayRequest CreateFromJson(string json) {
			return JsonUtility.FromJson<PayRequest> (json);
		}

		/// <summary>
		/// Covers order, product, currency and count values; MoneyAmount and Type are not included
		/// in the text.
		/// </summary>
		public override string ToString ()
		{
			return string.Format (
				"Nirvana.PayRequest:"+
                "\nOrderId = {0}" +
				"\nProductId = {1}" +
                "\nCurrencyAmount = {2}"+
                "\nCurrencyName = {3}" +
                "\nCount = {4}"+                
				"\nProductName = {5}" +
				"\nProductDescription = {6}" ,
                OrderId,
				ProductId,
                CurrencyAmount,
                CurrencyName,
                Count,	                
				ProductName,
                ProductDescription,
				CurrencyName);
		}
		#endregion

	}
}
