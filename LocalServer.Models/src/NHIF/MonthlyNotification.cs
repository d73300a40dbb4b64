/*
 * Row model for a monthly notification, with every value, dates included, held as a string. Its
 * DisplayName attributes supply Cyrillic captions for components that read them, such as grids or
 * property views. Browsable(false) hides FileId from such components, while it remains an ordinary
 * public property for code and serialization.
 */
using System.ComponentModel;

namespace LocalServer.Models.NHIF
{
    public class MonthlyNotification
    {
        [DisplayName("Идентификатор")]
        [Browsable(false)]
        public string FileId { get; set; }

        [DisplayName("Начална дата")]
        public string FromDate { get; set; }

        [DisplayName("Крайна дата")]
        public string ТoDate { get; set; }

        [DisplayName("Дата на данъчно събитие")]
        public string TaxDate { get; set; }

        [DisplayName("Тип")]
        public string InvoiceType { get; set; }

        [DisplayName("РЦЗ")]
        public string Rcz { get; set; }

        [DisplayName("РЦЗ Номер")]
        public string RczNo { get; set; }

        [DisplayName("Име на файл")]
        public string FileName { get; set; }

        [DisplayName("Данни")]
        public string FileData { get; set; }

        [DisplayName("Кодиране")]
        public string Encoding { get; set; }

        [DisplayName("Дейност")]
        public string Activity { get; set; }
    }
}
