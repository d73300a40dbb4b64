/*
 * Enumerations for POS terminal transaction data: transaction types, currencies, card data
 * sources, masking, language, processing, printer and result flags. The values are explicit
 * numeric codes, not running indices, so casting a received number gives a named member only when
 * that code is listed.
 */
namespace LocalServer.Models.POS
{
    # region Enums

    /// <summary>
    /// The codes have gaps at 13–19, 21–29, 35–77 and 84–87, and casting an unlisted number gives
    /// an unnamed value that Enum.IsDefined rejects.
    /// </summary>
    public enum TransactionTypeEnum
    {
        Initialization = 0,
        Sale = 1,
        Preauthorization = 2,
        CashAdvance = 3,
        PreauthorizationCompletion= 4,
        Refund = 5,
        OfflineSale = 6,
        SalePlusCash =7,
        Payservices = 8,
        BalanceInquiry = 9,
        Voidtransaction = 10,
        CancelPreviousTransaction = 11,
        VoidOfAuthorizationPreauthorization = 12,
        SaleWithInstallments = 20,
        Settlement = 30,
        BatchStatus = 31,
        CurrentTotals = 32,
        CurrentIssuerTotals = 33,
        CurrentIssuerTransactionsAndTotals = 34,
        ReadPesonalCardData = 78,
        ReadVehicleCardData = 79,
        PinVerifyBegin = 80,
        PinVerifyEnd = 81,
        RestartTerminal = 82,
        CheckPINLukoil = 83,
        SocarTransaction = 88,
        InstantPaymentRefund =89,
        InstantPaymentInquiry = 90,
        ReadpaymentCard = 91,
        AS24FleetCardTransactionCompletion = 92,
        AS24FleetCardTransaction = 93,
        BusPlusLoyaltyCheck = 94,
        SleepTransaction = 95,
        GetTerminalID = 96,
        PrintDataTransaction = 97,
        CardRead = 98,
        InputData = 99
    }

    /// <summary>
    /// The values are ISO 4217 numeric currency codes: 975 for BGN and 978 for EUR.
    /// </summary>
    public enum CurrencyEnum
    {
        BGN = 975,
        EUR =978
    }

    /// <summary>
    /// The values are ASCII codes of single letters; for example, (int)'M' is 77, so a received
    /// letter byte casts straight to a member.
    /// </summary>
    public enum CardDataSourceEnum
    {
        MagneticStripe = (int)'M',
        SmartCard = (int)'S',
        ManualPANEntry = (int)'K',
        Contactless = (int)'C',
        InstantPayment = (int)'I'
    }

    public enum MaskInputDataEnum
    {
        InputDataNotMasked = 0,
        InputDataMasked = 1
    }

    public enum LanguageEnum
    {
        DefaultTerminalLanguage = 0,
        Macedonian = 1,
        Serbian = 2,
        English = 3,
        Romanian = 4,
        Montengro = 5,
        BosniaAndHerzegovina = 6,
        Croatian = 7,
        Slovene=8,
        Albanian = 9,
        Bulgarian = 10,
        French = 11,
        Slovak = 12,
        German = 13,
        Italian = 14,
        Spanish = 15,
        Malagasy = 16
    }

    /// <summary>
    /// Numbering starts at 1, so default(SpecificProcessingFlagEnum) is 0, which has no name.
    /// </summary>
    public enum SpecificProcessingFlagEnum
    {
        SBERRequest = 1,
        RadcomTransportationDeferredAuthorisation = 2,
        SpecialReadCardRequest = 3,
        RemoveCardRequest = 4,
        RadcomTransportationTicketValidationCardRead = 5
    }

    public enum PrinterFlagEnum
    {
        ReceiptPrintedByTheECR = 0,
        ReceiptPrintedByThePOSTerminal = 1
    }

    /// <summary>
    /// No member has code 3, because 4 comes right after 2, so a received 3 maps to no name.
    /// </summary>
    public enum TransactionFlagEnum
    {
        ErrorInTheFormatOfTheRequestMessage = 0,
        TransactionAcceptedWithoutAuthorizationCode = 1,
        TransactionAcceptedWithAuthorization = 2,
        TransactionRefused = 4,
        TerminalID = 5,
        CommunicaationError = 6,
        SleepMode = 7,
        PersonalVehicleCardData = 8,
        MifareCardApproachedToReader = 9
    }

    #endregion Enums
}
