/*
 * Order model saved to the report database by PaymentData, with line items, payment and void
 * details embedded in one document. An order line can carry sub-lines, but only one level deep,
 * because the sub-line type has no SubItems of its own.
 */
using System;
using System.Collections.Generic;

namespace NordaRio
{
    public class Order
    {
        public int Id { get; set; }
        public bool HasNew { get; set; }
        public DateTime FirstOrderTime { get; set; }
        /// <summary>
        /// Initialized to the construction time, so a new order carries a timestamp even when none
        /// is assigned.
        /// </summary>
        public DateTime LastEditTime { get; set; } = DateTime.Now;
        public ICollection<OrderDetail> OrderDetails { get; set; }
        public Payment Payment { get; set; }
        public bool IsPaid { get; set; }
        public bool IsVoid { get; set; }
        public DateTime CheckoutTime { get; set; }
        public DateTime VoidTime { get; set; }
        /// <summary>
        /// PaymentData sets this to "Payment modified" when an older copy of the order is moved
        /// into the void log.
        /// </summary>
        public string voidNote { get; set; }
    }

    public class OrderDetailCore
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public ICollection<OtherName> OrderPrintName { get; set; }
        public ICollection<ChangePrice> DiscountSurcharge { get; set; }
        public double Qty { get; set; }
        public double TotalAmount { get; set; }
        public double UnitPrice { get; set; }
        public double OriginalAmount { get; set; }
        public DateTime OrderTime { get; set; }
        public bool IsServed { get; set; }
        public bool IsVoid { get; set; }
    }
    public class OrderDetail: OrderDetailCore
    { 
        public ICollection<OrderDetailCore> SubItems { get; set; }
    }

    /// <summary>
    /// A discount or surcharge on a line. IsPercentage tells whether Rate is a percentage or a
    /// fixed amount, and TotalAmount is stored alongside.
    /// </summary>
    public class ChangePrice
    {
        public ChangeType Type { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public double Rate { get; set; }
        public bool IsPercentage { get; set; }
        public double TotalAmount { get; set; }
    }
}
