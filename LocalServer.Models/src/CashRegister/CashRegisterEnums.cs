namespace LocalServer.Models.CashRegister
{
    /// <summary>
    /// The ct prefix appears in serialized JSON because these enums are written as strings.
    /// </summary>
    public enum CashRegisterCommunicationType
    {
        ctNone = 0,
        ctSerial = 1,
        ctTcp = 2,
    }

    /// <summary>
    /// The numbers are kept explicit so stored integer values still map to the same device after a
    /// reorder.
    /// </summary>
    public enum CashRegisterDeviceType
    {
        fpdtNone = 0,
        Daisy = 1,
        DatecsA = 2,
        DatecsB = 3,
        Tremol = 4, //Tremol
        Eltrade = 5
    }

    /// <summary>
    /// Код метод плащане
    /// </summary>
    public enum CashRegisterPaymentMethod
    {
        /// <summary>
        /// Неизвестен
        /// </summary>
        None = 0,

        /// <summary>
        /// В брой
        /// </summary>
        Cash = 1,

        /// <summary>
        /// С карта
        /// </summary>
        Card = 2,
        /// <summary>
        /// Отсрочено
        /// </summary>
        Delayed = 3
    }

    /// <summary>
    /// Zero is kept as None so an unset command can be told apart from a real one.
    /// </summary>
    public enum CashRegisterCommand
    {
        None = 0,
        Status = 1,
        Bon = 2,
        Storno = 3,
        XReport = 4,
        ZReport = 5
    }

    /// <summary>
    /// Zero is None, so a reply whose code was never set is neither Ok nor Error.
    /// </summary>
    public enum CashRegisterResultCode
    {
        None = 0,
        Ok = 1,
        Error =2
    }
}
