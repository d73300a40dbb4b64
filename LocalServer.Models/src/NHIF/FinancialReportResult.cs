/*
 * Financial report result adding nothing to Result's error fields.
 */
namespace LocalServer.Models.NHIF
{
    public class FinancialReportResult : Result
    {
    }
}
