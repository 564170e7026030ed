/*
 * Serializable data holders for a purchase response, a signature and a product listing. Their
 * ToString methods return the fields as text, one labelled field per line, except Signature, which
 * returns its raw value.
 */
using System;
using System.Text;

namespace OneStore
{
    [Serializable]
    public class Onestore_PurchaseResponse
    {
        /// <summary>
        /// Fields start as empty strings rather than null.
        /// </summary>
        public string productType          = string.Empty;
        public string purchaseData         = string.Empty;
        public string signature            = string.Empty;

        public string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("type: " + productType + "\n");
            sb.Append("PurchaseData: " + purchaseData + "\n");
            sb.Append("Signature: " + signature + "\n");
            return sb.ToString();
        }
    }

    [Serializable]
    public class Signature
    {
        public string signature = string.Empty;

        /// <summary>
        /// Returns only the signature text, with no label or newline.
        /// </summary>
        public string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append(signature);
            return sb.ToString();
        }
    }

    [Serializable]
    public class ProductDetail
    {
        // ex {"productId":"testItem01_s","type":"inapp","price":"2200","title":"시즌 5 잠재감옥 얼티밋 확성기 10개"}
        public string productId = string.Empty;
        public string type = string.Empty;
        /// <summary>
        /// The price is kept as text, as in the example above.
        /// </summary>
        public string price = string.Empty;
        public string title = string.Empty;
        public string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("productId: " + productId + "\n");
            sb.Append("type: " + type + "\n");
            sb.Append("price: " + price + "\n");
            sb.Append("title: " + title + "\n");
            return sb.ToString();
        }
    }




}
