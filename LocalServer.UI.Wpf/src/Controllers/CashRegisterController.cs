/*
 * Exposes cash register operations as POST endpoints. Each action hands its input straight to a
 * CashRegisterService and returns that service's ResponseModel unchanged. Several actions take
 * only a device memory number, read from the body as a plain string. None of these actions call
 * the confirmation check from the base class.
 */
using LocalServer.Models.CashRegister;
using LocalServer.UI.Wpf.CashRegister;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace LocalServer.UI.Wpf.Controllers
{
    public class CashRegisterController : BaseApiController
    {
        private readonly CashRegisterService _service;

        public CashRegisterController(ILogger<CashRegisterController> logger)
        {
            _logger = logger;
            // A new service is created with every controller instance rather than injected.
            _service = new CashRegisterService();
        }

        [HttpPost]
        public ActionResult<ResponseModel> PrintBon(BonModel model)
        {
            return _service.PrintBon(model);
        }

        [HttpPost]
        public ActionResult<ResponseModel> CancelBon([FromBody]string deviceMemoryNumber)
        {
            return _service.CancelBon(deviceMemoryNumber);
        }

        [HttpPost]
        public ActionResult<ResponseModel> SetDateTime([FromBody] string deviceMemoryNumber)
        {
            return _service.SetDateTime(deviceMemoryNumber);
        }

        [HttpPost]
        public ActionResult<ResponseModel> XReport([FromBody] string deviceMemoryNumber)
        {
            return _service.XReport(deviceMemoryNumber);
        }

        [HttpPost]
        public ActionResult<ResponseModel> ZReport([FromBody] string deviceMemoryNumber)
        {
            return _service.ZReport(deviceMemoryNumber);
        }

        [HttpPost]
        public ActionResult<ResponseModel> ReportPeriodShort(BonPeriodModel model)
        {
            return _service.ReportPeriodShort(model);
        }

        [HttpPost]
        public ActionResult<ResponseModel> ListDevices()
        {
            return _service.ListDevices();
        }
    }
}
