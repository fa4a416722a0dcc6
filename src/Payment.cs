/*
 * PaymentCondition carries the shared value and the percentage, discount, surcharge, prepaid and
 * post-pay flags. PaymentButton adds a grid position and an enabled flag and is stored through
 * DataController. SubPayment records the amount paid per method. Payment groups those tenders with
 * the tendered and change amounts, the cashier and the terminal, and is embedded in an Order.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace NordaRio
{
    public class PaymentButton : PaymentCondition
    {
        public int Index { get; set; }
        public PaymentType type { get; set; }
        public bool IsEnabled { get; set; }
    }
    public class PaymentCondition
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public bool IsPercentage { get; set; }
        public bool IsDiscount { get; set; }
        public bool IsSurcharge { get; set; }
        public bool IsPrepaid { get; set; }
        public bool IsPostPay { get; set; }

    }
    public class SubPayment : PaymentCondition
    {
        public double PaidAmount { get; set; }
    }
    public class Payment
    {
        public int Id { get; set; }
        public double PaidAmount { get; set; }
        public double Tendered { get; set; }
        public double Exchanged { get; set; }
        /// <summary>
        /// Holds one SubPayment per payment method used on the bill.
        /// </summary>
        public ICollection<SubPayment> Payments { get; set; }
        public DateTime PaidDate { get; set; }
        public User CashierEmp { get; set; }
        public PosInfo pos { get; set; }
        public string receiptMsg { get; set; }
        public bool Isvoid { get; set; }
        public DateTime voidDate { get; set; }
        public bool IsRefund { get; set; }
    }
}
