// Stand-in for the Android plug-in's billing (SA.Android.Vending.Billing): the store is not here.
// It lists the products it is connected with and answers every purchase unpaid; only a test's own
// call sets it to answer paid.
using System;
using System.Collections.Generic;

namespace SA.Android.Vending.Billing
{
    public class AN_Product
    {
        public string ProductId { get; private set; }
        public string Description { get; private set; }
        public string Price { get; private set; }

        public AN_Product(string productId, string description, string price)
        {
            ProductId = productId;
            Description = description;
            Price = price;
        }
    }

    public class AN_Inventory
    {
        public List<AN_Product> Products { get; internal set; } = new List<AN_Product>();
    }

    public static class AN_Billing
    {
        internal static bool AnswerPaid;

        public static AN_Inventory Inventory { get; private set; } = new AN_Inventory();

        public static void Connect(List<AN_Product> products)
        {
            Inventory.Products = new List<AN_Product>(products);
            Console.WriteLine("[billing] connected, " + products.Count + " products");
        }

        // Calls back with true when the purchase is paid.
        public static void Purchase(string productId, Action<bool> callback)
        {
            Console.WriteLine("[billing] purchase " + productId + ": " + (AnswerPaid ? "paid" : "not paid"));
            callback(AnswerPaid);
        }
    }
}
