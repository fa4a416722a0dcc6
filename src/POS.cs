/*
 * Terminal, option and printer models kept in StoreDB. PosData reads PosInfo. PosHub saves
 * options, printers and print queue entries through DataController and forwards each change to the
 * other clients.
 */
using System;


namespace NordaRio
{
    public class PosInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ServerName { get; set; }
        public bool IsMain { get; set; }
        public int Port { get; set; }
        public int ItemCountOnGrid { get; set; }
        public int PaymentCountOnGrid { get; set; }
        public bool UseDualScreen { get; set; }
        public POSTYPE PosType { get; set; }
        public bool IsLeftSales { get; set; }
    }
    public class PosOption
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsBool { get; set; }
        public string Value { get; set; }
    }

    public class Printer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public PrinterType Type { get; set; }
        public bool IsEnabled { get; set; }
        public string Host { get; set; }
    }
    /// <summary>
    /// Pairs a counter with an embedded Printer copy inside Item.Printers. PosHub.UpsertPrinter
    /// keeps the counter and swaps in the updated printer.
    /// </summary>
    public class OrderPrinter
    {
        public int counter { get; set; }
        public Printer printer { get; set; }
    }
    /// <summary>
    /// Print job record that the hub upserts and deletes by Id and broadcasts to the other clients.
    /// </summary>
    public class PrinterQueue
    {
        public int Id { get; set; }
        public string printName { get; set; }
        public int count { get; set; }
        public string hostName { get; set; }
        public PrinterType type { get; set; }
        public string path { get; set; }
        public string printMessage { get; set; }

    }
    /// <summary>
    /// Adds no members. DataController keys on the type name, so this type goes to a "FailedQueue"
    /// collection separate from PrinterQueue.
    /// </summary>
    public class FailedQueue : PrinterQueue
    {

    }
}
