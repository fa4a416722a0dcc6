/*
 * SignalR hub that serves store data to POS clients and relays changes between them. Get methods
 * answer only the calling client. Action methods first write through DataController, StoreData or
 * PaymentData, then push the same payload to every other connected client. Event names match the
 * method names, except that SaveItems reuses "GetItems" and SaveStoreInfo reuses "GetStoreInfo".
 * Each call reads the database afresh.
 */
using Microsoft.AspNetCore.SignalR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NordaRio
{
    public class PosHub : Hub
    {
        #region Session Controllors
        public async Task GetStoreInfo()
        {
            await Clients.Caller.SendAsync("GetStoreInfo", StoreData.storeInfo);
        }
        public async Task GetTables()
        {
            // Tables are sent as whole groups, each with its embedded table list.
            await Clients.Caller.SendAsync("GetTables", DataController<TableGroup>.AllData);
        }
        public async Task GetItems()
        {
            await Clients.Caller.SendAsync("GetItems", DataController<Item>.AllData);
        }
        public async Task GetPayments()
        {
            await Clients.Caller.SendAsync("GetPayments", DataController<PaymentButton>.AllData);
        }
        public async Task GetOptions()
        {
            await Clients.Caller.SendAsync("GetOptions", DataController<PosOption>.AllData);
        }
        public async Task GetPrintQueue()
        {
            await Clients.Caller.SendAsync("GetPrintQueue", DataController<PrinterQueue>.AllData);
        }
        #endregion

        #region user action
        /// <summary>
        /// A failed save raises HubException, which SignalR reports to the caller. It also stops
        /// the broadcast, so other clients only hear about saved orders.
        /// </summary>
        public async Task CheckOut(Order order)
        {
            if (!PaymentData.InsertPayment(order))
            {
                throw new HubException("The order was not saved.");
            }
            await Clients.Others.SendAsync("CheckOut", order);
        }

        #endregion

        #region management action
        public async Task SaveItems(ICollection<Item> newItems)
        {
            // Replaces the whole Item collection in one transaction, then re-reads it so the other
            // clients receive what was actually stored.
            DataController<Item>.AllData = newItems;
            await Clients.Others.SendAsync("GetItems", DataController<Item>.AllData);
        }
        public async Task SaveStoreInfo(StoreInfo info)
        {
            // The setter inserts a new record on each save, and the getter returns the highest Id,
            // so the broadcast carries the latest saved info.
            StoreData.storeInfo = info;
            await Clients.Others.SendAsync("GetStoreInfo", StoreData.storeInfo);
        }
        public async Task UpsertOption(PosOption option)
        {
            DataController<PosOption>.InsertOrUpdate(option.Id, option);
            await Clients.Others.SendAsync("UpsertOption", option);
        }
        public async Task UpsertItem(Item newItem)
        {
            DataController<Item>.InsertOrUpdate(newItem.Id, newItem);
            await Clients.Others.SendAsync("UpsertItem", newItem);
        }
        public async Task UpsertPayment(PaymentButton button)
        {
            DataController<PaymentButton>.InsertOrUpdate(button.Id, button);
            await Clients.Others.SendAsync("UpsertPayment", button);
        }
        public async Task UpsertTable(TableGroup group, StoreTable table)
        {
            // Tables live inside their group document, so StoreData merges the change into the
            // stored group.
            StoreData.InsertOrUpdateTable(group, table);
            await Clients.Others.SendAsync("UpsertTable", group, table);
        }
        public async Task UpsertPrinter(Printer printer)
        {
            DataController<Printer>.InsertOrUpdate(printer.Id, printer);
            // Items embed their own printer copies. Every item that references this printer by Id
            // must be rewritten, or it keeps the old name, path and host.
            var items = DataController<Item>.AllData.Where(
                x => x.Printers != null && x.Printers.Any(
                    c => c.printer.Id == printer.Id
                    )
                ).ToList();
            foreach (var item in items)
            {
                // SingleOrDefault expects at most one entry for this printer per item. A second
                // entry would throw and abort the remaining items.
                var setting = item.Printers.SingleOrDefault(x => x.printer.Id == printer.Id);
                // The new entry keeps the item's counter but points at the updated printer. It is
                // added after the old one is removed, so it ends up last in the list.
                var newSetting = new OrderPrinter();
                newSetting.counter = setting.counter;
                newSetting.printer = printer;
                item.Printers.Remove(setting);
                item.Printers.Add(newSetting);
                DataController<Item>.InsertOrUpdate(item.Id, item);
            }
            await Clients.Others.SendAsync("UpsertPrinter", printer);
        }
        public async Task DeletePrinter(Printer printer)
        {
            DataController<Printer>.Delete(printer.Id);
            // Same scan as UpsertPrinter, but matching entries are dropped, so no item keeps
            // routing to the deleted printer.
            var items = DataController<Item>.AllData.Where(
                x => x.Printers != null && x.Printers.Any(
                    c => c.printer.Id == printer.Id
                    )
                ).ToList();
            foreach (var item in items)
            {
                var setting = item.Printers.SingleOrDefault(x => x.printer.Id == printer.Id);
                item.Printers.Remove(setting);
                DataController<Item>.InsertOrUpdate(item.Id, item);
            }
            await Clients.Others.SendAsync("DeletePrinter", printer);
        }
        public async Task UpsertPrintQueue(PrinterQueue queue)
        {
            DataController<PrinterQueue>.InsertOrUpdate(queue.Id, queue);
            await Clients.Others.SendAsync("UpsertPrintQueue", queue);
        }
        public async Task DeletePrintQueue(PrinterQueue queue)
        {
            // Deleting an unknown Id is a no-op, yet the delete is still broadcast.
            DataController<PrinterQueue>.Delete(queue.Id);
            await Clients.Others.SendAsync("DeletePrintQueue", queue);
        }
        #endregion
    }
}
