/*
 * Drives CashRegisterController against the FpDos.exe tool: receipts, cancellation, clock setting,
 * X, Z and period reports, device listing and storno formatting, all read through the controller's
 * ActionResult values. Each test builds a new controller with a null logger. The journal outlives
 * each test, so the report test first closes earlier receipts with a Z report. The device-list
 * test renames the executable for a moment and always restores it, so later tests still find it.
 */
using LocalServer.Models.CashRegister;
using LocalServer.UI.Wpf.Controllers;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace LocalServer.Tests
{
    // FpDos.exe beside the program's assembly is the stand-in from stubs/: it simulates the devices 50163012 and
    // 02345678 and keeps its receipts in FpDos.journal beside it, so counts are compared, not taken as absolute.
    public class CashRegisterTests
    {
        /// <summary>
        /// Memory number of the first device, which the device-list test expects on COM1 as a
        /// Daisy.
        /// </summary>
        private const string Device = "50163012";

        private static CashRegisterController Controller() => new CashRegisterController(NullLogger<CashRegisterController>.Instance);

        /// <summary>
        /// Two items totalling 2 × 1.50 + 1 × 2.25 = 5.25, the total every receipt assertion
        /// expects.
        /// </summary>
        private static BonModel Bon(BonPaymentModel[] payments) => new BonModel
        {
            DeviceMemoryNumber = Device,
            Items = new[]
            {
                new BonItemModel { Name = "Преглед", Qty = 2, Price = 1.50m },
                new BonItemModel { Name = "Изследване", Qty = 1, Price = 2.25m }
            },
            Payments = payments
        };

        /// <summary>
        /// Parses the count from the first line of ExtendedData, so "Bons: 1\r\nTotal: 5.25" gives
        /// 1; any other layout throws.
        /// </summary>
        private static int Bons(ResponseModel report) => int.Parse(report.ExtendedData.Split("\r\n")[0].Substring("Bons: ".Length));

        [Fact]
        public void PrintBon_GetsTheNextNumberAndTotal_WithoutPaymentsTheTotalIsPaidInCash()
        {
            var controller = Controller();

            // The card payment covers the whole 5.25, and the receipt with null payments must
            // report the same total.
            var paid = controller.PrintBon(Bon(new[] { new BonPaymentModel { PaymentMethod = CashRegisterPaymentMethod.Card, Amount = 5.25m } })).Value;
            var unpaid = controller.PrintBon(Bon(null)).Value;

            Assert.Equal((CashRegisterResultCode.Ok, "DT123456", Device, "Total: 5.25"), (paid.ResultCode, paid.CashRegisterNo, paid.FiscalMemoryNo, paid.ExtendedData));
            Assert.Equal((CashRegisterResultCode.Ok, "Total: 5.25"), (unpaid.ResultCode, unpaid.ExtendedData));
            // Consecutive receipts on one device get consecutive numbers, so the second is the
            // first plus one.
            Assert.Equal(int.Parse(paid.BonNo) + 1, int.Parse(unpaid.BonNo));
        }

        [Fact]
        public void CancelBonAndSetDateTime_AnswerWithTheDevice()
        {
            var controller = Controller();

            var cancelled = controller.CancelBon(Device).Value;
            var set = controller.SetDateTime(Device).Value;

            Assert.Equal((CashRegisterResultCode.Ok, "DT123456"), (cancelled.ResultCode, cancelled.CashRegisterNo));
            Assert.Equal(CashRegisterResultCode.Ok, set.ResultCode);
            // The device clock must read within one minute of now, which allows for the time the
            // test takes to run.
            Assert.InRange(set.CashRegisterDateTime.Value, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void Reports_XShowsReceiptsSinceTheLastZ_ZClosesThem_PeriodCountsByDate()
        {
            var controller = Controller();
            var today = new BonPeriodModel { DeviceMemoryNumber = Device, DateFrom = DateTime.Today, DateTo = DateTime.Today };
            // A Z report first closes any receipts earlier tests left open, so the X report below
            // sees only this test's receipt.
            controller.ZReport(Device);
            var before = controller.ReportPeriodShort(today).Value;

            controller.PrintBon(Bon(null));

            Assert.Equal("Bons: 1\r\nTotal: 5.25", controller.XReport(Device).Value.ExtendedData);
            var z = controller.ZReport(Device).Value;
            Assert.Equal((CashRegisterResultCode.Ok, "Bons: 1\r\nTotal: 5.25"), (z.ResultCode, z.ExtendedData));
            // After the Z report the X totals restart at zero, while today's period report still
            // counts the closed receipt.
            Assert.Equal("Bons: 0\r\nTotal: 0.00", controller.XReport(Device).Value.ExtendedData);
            var after = controller.ReportPeriodShort(today).Value;
            Assert.Equal((CashRegisterResultCode.Ok, Bons(before) + 1), (after.ResultCode, Bons(after)));
        }

        [Fact]
        public void ListDevices_ReadsTheDeviceListFromJson_WithoutTheToolAnswersAnError()
        {
            var result = Controller().ListDevices().Value;

            Assert.Equal(CashRegisterResultCode.Ok, result.ResultCode);
            Assert.Collection(result.DeviceList,
                d => Assert.Equal((CashRegisterDeviceType.Daisy, CashRegisterCommunicationType.ctSerial, Device, "COM1"), (d.DeviceType, d.CommunicationType, d.DeviceMemoryNumber, d.ComPort)),
                d => Assert.Equal((CashRegisterDeviceType.Tremol, CashRegisterCommunicationType.ctTcp, "02345678", 8000), (d.DeviceType, d.CommunicationType, d.DeviceMemoryNumber, d.IpPort)));

            var tool = Path.Combine(AppContext.BaseDirectory, "FpDos.exe");
            // Renaming the tool makes ListDevices fail to run it. The finally block puts it back
            // even if an assertion throws; otherwise every later test would lose the tool.
            File.Move(tool, tool + ".off");
            try
            {
                var missing = Controller().ListDevices().Value;
                Assert.Equal((CashRegisterResultCode.Error, null), (missing.ResultCode, missing.DeviceList));
            }
            finally
            {
                File.Move(tool + ".off", tool);
            }
        }

        [Fact]
        public void UnknownDevice_IsAnErrorWithTheToolsText()
        {
            var result = Controller().XReport("99999999").Value;

            // The error message is the tool's own text, passed through unchanged.
            Assert.Equal((CashRegisterResultCode.Error, "Няма устройство с фискална памет 99999999"), (result.ResultCode, result.ErrorMessage));
        }

        [Fact]
        public void StornoBon_SendsTheRefundFieldsAndNegatedAmounts()
        {
            var storno = new StornoBonModel
            {
                DeviceMemoryNumber = Device,
                BaseBonNumber = "0000015",
                BaseBonDateTime = new DateTime(2024, 3, 5, 10, 20, 30),
                Items = new[] { new BonItemModel { Name = "Преглед", Qty = 1, Price = 2 } }
            };

            // PrintBon sends the model's text as the tool's input file.
            var lines = storno.ToString().Split(Environment.NewLine);

            // Only the header's start is checked: after R0 it holds the base receipt number and
            // its time as dd-MM-yy HH:mm:ss. Quantity and total are negated, so 1 × 2 becomes -1
            // and a cash total of -2.
            Assert.StartsWith("FiscalBonStart;;;AA000001-0001-0000001\tR0,0000015,05-03-24 10:20:30\t", lines[0]);
            Assert.Equal(new[] { "FiscalBonItem;Преглед;;Б;2;-1", "FiscalBonTotal;;;Cash;-2", "FiscalBonEnd" }, lines[1..]);
        }
    }
}
