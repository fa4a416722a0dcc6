/*
 * Exercises the POS hub end to end over real SignalR connections. The Tills fixture starts the
 * program once for the test class, and every test shares it, so data written by one test stays for
 * the others; assertions pick items out by id except where a save replaces a whole list. Receive
 * subscribes to a client event, runs an action and returns the first arguments that arrive; Get
 * uses it for replies to the caller, and Passed for broadcasts seen by the listener.
 */
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace NordaRio
{
    // The real program on loopback in a fresh working directory, with two tills: one calls, one listens.
    public class Tills : IAsyncLifetime
    {
        private IHost host;
        public HubConnection Caller;
        public HubConnection Listener;

        public async Task InitializeAsync()
        {
            // Changes the working directory for the whole test process, so anything the program
            // writes under relative paths lands in a new empty temporary folder on each run.
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("nordario").FullName);
            // Port 0 lets the operating system choose a free port; the bound address is read back
            // below from IServerAddressesFeature.
            host = Program.CreateHostBuilder(new[] { "--urls", "http://127.0.0.1:0" }).Build();
            await host.StartAsync();
            var url = host.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/PosHub";
            Caller = new HubConnectionBuilder().WithUrl(url).Build();
            Listener = new HubConnectionBuilder().WithUrl(url).Build();
            await Caller.StartAsync();
            await Listener.StartAsync();
        }

        public async Task DisposeAsync()
        {
            await Caller.DisposeAsync();
            await Listener.DisposeAsync();
            await host.StopAsync();
            host.Dispose();
        }
    }

    public class PosHubTests : IClassFixture<Tills>
    {
        private readonly Tills tills;

        public PosHubTests(Tills tills)
        {
            this.tills = tills;
        }

        private static async Task<object[]> Receive(HubConnection connection, string method, Type[] types, Func<Task> action)
        {
            // Continuations run asynchronously so the awaiting test code does not run on the
            // SignalR callback that completes the source.
            var received = new TaskCompletionSource<object[]>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The handler is registered before the action runs, so an event that arrives before
            // the invocation returns is still caught; disposing the subscription at the end of the
            // block removes it, so repeated calls do not pile up handlers, and TrySetResult keeps
            // only the first event.
            using (connection.On(method, types, args =>
            {
                received.TrySetResult(args);
                return Task.CompletedTask;
            }))
            {
                await action();
                // If no matching event arrives within 10 seconds, WaitAsync throws
                // TimeoutException and the test fails.
                return await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            }
        }

        private async Task<T> Get<T>(string method)
        {
            // Both sides use the caller: the hub answers by sending an event of the same name back
            // to the calling till, and its first argument is cast to T.
            return (T)(await Receive(tills.Caller, method, new[] { typeof(T) }, () => tills.Caller.InvokeAsync(method)))[0];
        }

        // Calls method on the caller and returns what the other till received as the event sent.
        private async Task<T> Passed<T>(string sent, string method, params object[] args)
        {
            // InvokeCoreAsync spreads args as separate hub arguments, whereas the InvokeAsync
            // overloads would send the array as a single argument.
            return (T)(await Receive(tills.Listener, sent, new[] { typeof(T) }, () => tills.Caller.InvokeCoreAsync(method, args)))[0];
        }

        private static Item ItemWithPrinter(int id, string name, Printer printer, int counter)
        {
            return new Item { Id = id, Name = name, Printers = new List<OrderPrinter> { new OrderPrinter { counter = counter, printer = printer } } };
        }

        [Fact]
        public async Task UpsertOptionAddsThenChangesAnOption()
        {
            // The first upsert adds id 1; the second with the same id must replace it, which the
            // single remaining option with value 10 confirms.
            Assert.Equal("5", (await Passed<PosOption>("UpsertOption", "UpsertOption", new PosOption { Id = 1, Name = "Tip", Value = "5" })).Value);
            await Passed<PosOption>("UpsertOption", "UpsertOption", new PosOption { Id = 1, Name = "Tip", Value = "10" });
            Assert.Equal("10", Assert.Single(await Get<List<PosOption>>("GetOptions")).Value);
        }

        [Fact]
        public async Task UpsertItemAddsAnItemAndSaveItemsReplacesThemAll()
        {
            Assert.Equal("Tea", (await Passed<Item>("UpsertItem", "UpsertItem", new Item { Id = 50, Name = "Tea", Price = 3 })).Name);
            Assert.Contains(await Get<List<Item>>("GetItems"), x => x.Id == 50 && x.Name == "Tea");
            // The listener receives SaveItems' result as a GetItems broadcast of the stored list;
            // one entry means Tea and any items from other tests were dropped.
            var others = await Passed<List<Item>>("GetItems", "SaveItems", new List<Item> { new Item { Id = 60, Name = "Cake" } });
            Assert.Equal("Cake", Assert.Single(others).Name);
            // Duplicate ids make the save fail, and the next check shows the stored list still
            // holds only id 60, not a partial write.
            await Assert.ThrowsAsync<HubException>(() => tills.Caller.InvokeAsync("SaveItems", new List<Item> { new Item { Id = 61 }, new Item { Id = 61 } }));
            Assert.Equal(60, Assert.Single(await Get<List<Item>>("GetItems")).Id);
        }

        [Fact]
        public async Task UpsertPaymentStoresTheButton()
        {
            Assert.Equal("Cash", (await Passed<PaymentButton>("UpsertPayment", "UpsertPayment", new PaymentButton { Id = 1, Name = "Cash" })).Name);
            Assert.Contains(await Get<List<PaymentButton>>("GetPayments"), x => x.Id == 1 && x.Name == "Cash");
        }

        [Fact]
        public async Task UpsertAndDeletePrintQueue()
        {
            var queue = new PrinterQueue { Id = 1, printName = "Kitchen", printMessage = "2 Soup" };
            Assert.Equal("2 Soup", (await Passed<PrinterQueue>("UpsertPrintQueue", "UpsertPrintQueue", queue)).printMessage);
            Assert.Equal("Kitchen", Assert.Single(await Get<List<PrinterQueue>>("GetPrintQueue")).printName);
            Assert.Equal(1, (await Passed<PrinterQueue>("DeletePrintQueue", "DeletePrintQueue", queue)).Id);
            Assert.Empty(await Get<List<PrinterQueue>>("GetPrintQueue"));
        }

        [Fact]
        public async Task UpsertTableNumbersNewTablesAndReplacesAnEditedOne()
        {
            // Local helper because the UpsertTable broadcast carries two arguments, the group and
            // the table.
            async Task<(TableGroup, StoreTable)> Upsert(TableGroup group, StoreTable table)
            {
                var args = await Receive(tills.Listener, "UpsertTable", new[] { typeof(TableGroup), typeof(StoreTable) }, () => tills.Caller.InvokeAsync("UpsertTable", group, table));
                return ((TableGroup)args[0], (StoreTable)args[1]);
            }
            // Id -1 marks a new table; the hub numbers it 1 and returns the group holding it.
            var (hall, first) = await Upsert(new TableGroup { Name = "Hall" }, new StoreTable { Id = -1, TableName = "T1" });
            Assert.Equal(1, first.Id);
            Assert.Equal(1, Assert.Single(hall.Tables).Id);
            Assert.Equal(2, (await Upsert(hall, new StoreTable { Id = -1, TableName = "T2" })).Item2.Id);
            // Passing back the returned group with existing id 1 edits that table instead of
            // adding a third, so sorted by id the names read Window then T2.
            await Upsert(hall, new StoreTable { Id = 1, TableName = "Window" });
            var tables = Assert.Single(await Get<List<TableGroup>>("GetTables")).Tables.OrderBy(x => x.Id);
            Assert.Equal(new[] { "Window", "T2" }, tables.Select(x => x.TableName));
        }

        [Fact]
        public async Task CheckOutStoresTheOrderAndVoidsTheOldCopyWhenCheckedOutAgain()
        {
            // The hub assigns the order id, read from the broadcast copy; the host runs in this
            // process, so PaymentData and ReportDB can be queried directly.
            var order = await Passed<Order>("CheckOut", "CheckOut", new Order { IsPaid = true, Payment = new Payment { PaidAmount = 10 } });
            Assert.Equal(10, PaymentData.FindPaymentById(order.Id).Payment.PaidAmount);
            // Checking out the same id again replaces the stored payment, 10 becoming 12, and logs
            // the old order to VoidLog marked void.
            await Passed<Order>("CheckOut", "CheckOut", new Order { Id = order.Id, IsPaid = true, Payment = new Payment { PaidAmount = 12 } });
            Assert.Equal(12, PaymentData.FindPaymentById(order.Id).Payment.PaidAmount);
            var voided = Assert.Single(ReportDB.Instance.db.GetCollection<Order>("VoidLog").FindAll());
            Assert.True(voided.IsVoid);
            Assert.Equal(10, voided.Payment.PaidAmount);
            // A null order is rejected and surfaces on the client as HubException.
            await Assert.ThrowsAsync<HubException>(() => tills.Caller.InvokeAsync("CheckOut", (Order)null));
        }

        [Fact]
        public async Task SaveStoreInfoServesTheNewestInfo()
        {
            // Saving twice and reading back shows GetStoreInfo serves the most recent save, not
            // the first.
            await Passed<StoreInfo>("GetStoreInfo", "SaveStoreInfo", new StoreInfo { StoreName = "Old name" });
            Assert.Equal("New name", (await Passed<StoreInfo>("GetStoreInfo", "SaveStoreInfo", new StoreInfo { StoreName = "New name" })).StoreName);
            Assert.Equal("New name", (await Get<StoreInfo>("GetStoreInfo")).StoreName);
        }

        [Fact]
        public async Task UpsertPrinterUpdatesTheItemsThatCarryIt()
        {
            await Passed<Item>("UpsertItem", "UpsertItem", ItemWithPrinter(70, "Soup", new Printer { Id = 1, Name = "Kitchen" }, 2));
            await Passed<Item>("UpsertItem", "UpsertItem", ItemWithPrinter(71, "Beer", new Printer { Id = 2, Name = "Bar" }, 1));
            // Renaming printer 1 must reach every item carrying it: Soup shows Grill with its
            // counter of 2 kept, while Beer on printer 2 still shows Bar.
            Assert.Equal("Grill", (await Passed<Printer>("UpsertPrinter", "UpsertPrinter", new Printer { Id = 1, Name = "Grill", Path = "lp0" })).Name);
            var items = await Get<List<Item>>("GetItems");
            var soup = Assert.Single(items.Single(x => x.Id == 70).Printers);
            Assert.Equal(("Grill", 2), (soup.printer.Name, soup.counter));
            Assert.Equal("Bar", Assert.Single(items.Single(x => x.Id == 71).Printers).printer.Name);
        }

        [Fact]
        public async Task DeletePrinterTakesItOffTheItems()
        {
            var printer = new Printer { Id = 3, Name = "Counter" };
            await Passed<Item>("UpsertItem", "UpsertItem", ItemWithPrinter(80, "Rice", printer, 1));
            // Deleting printer 3 echoes it back and leaves item 80 with an empty printer list
            // rather than removing the item.
            Assert.Equal(3, (await Passed<Printer>("DeletePrinter", "DeletePrinter", printer)).Id);
            Assert.Empty((await Get<List<Item>>("GetItems")).Single(x => x.Id == 80).Printers);
        }
    }
}
