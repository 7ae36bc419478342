/*
 * Defines the enums shared by the controllers and device classes: how a terminal is reached, which
 * vendor class handles it, and the outcome codes returned to API callers. DeviceReturnCode members
 * carry Persian Description texts. The POS controller returns that text as PersianMessage via
 * GetDescription, alongside the code's number and member name.
 */
namespace TalviDor.Models
{
    using System.ComponentModel;

    /// <summary>
    /// Usb is 0 and Network is 1. The Behpardakht device treats any value other than Network as a
    /// serial connection.
    /// </summary>
    public enum ConnectionType
    {
        Usb,
        Network
    }

    /// <summary>
    /// Parsian is 0, Kish 1 and Behpardakht 2. POSController chooses the device class with a switch
    /// on these values, so a new brand has no device class until a case is added there.
    /// </summary>
    public enum DeviceBrand
    {
        Parsian,
        Kish,
        Behpardakht
    }

    /// <summary>
    /// Values reach API callers as numbers and member names. Renaming a member changes the Message
    /// text, and renumbering it changes the Code. No member has the value 0.
    /// </summary>
    public enum DeviceReturnCode
    {
        /// <summary>
        /// Members 1 to 15 are what the Behpardakht switch produces for terminal codes below 100
        /// and for its success branch. Their numbers are not the terminal codes: terminal 51 yields
        /// InventoryShortage, which is 3.
        /// </summary>
        [Description("تراکنش نا معتبر")]InvalidTransaction = 1,
        [Description("عدم برقراری ارتباط با مرکز")]NotConnectedToCenter = 2,
        [Description("موجودی کافی نمی باشد")] InventoryShortage = 3,
        [Description("تاریخ انقضای کارت سپری شده است")] ExpiredCard = 4,
        [Description("رمز کارت اشتباه است")] WrongPass = 5,
        [Description("کارت نامعتبر است")] InvalidCard = 6,
        [Description("پایانه غیر مجاز است")] InvalidDevice = 7,
        [Description("مبلغ تراکنش بیش از حد مجاز می باشد")] WrongLimitiedAmount = 8,
        [Description("تعداد دفعات ورود رمز غلط بیش از حد مجاز است")] CountOfEnterPass = 9,
        [Description("لغو درخواست")] Cancel = 10,
        /// <summary>
        /// Successful is the value set when the library returns RET_OK, and its description text is
        /// identical to RET_OK's.
        /// </summary>
        [Description("عملیات با موفقیت انجام شد")] Successful = 11,
        [Description("اطلاعات نامعتبر")] InvalidInfo = 12,
        [Description("خطا در دریافت اطلاعات")] ErrorOnGetInfo = 13,
        [Description("عدم دریافت پاسخ در زمان مناسب")] NoAnwerOnTime = 14,
        [Description("خطا در پاسخ")] ErrorOnAnswer = 15,
        /// <summary>
        /// From here on, each value equals the Behpardakht library return code that maps to it. The
        /// device compares ReturnCode against RET_OK (100) to detect success.
        /// </summary>
        [Description("عملیات با موفقیت انجام شد")] RET_OK = 100,
        [Description("سایز پیام دریافتی از پوز نامعتبر است")] SIZE_REC_INVALID_PC_ERR  = 101,
        [Description("پیام دریافتی از پی سی نامعتبر است (سایز پیام، نوع تراکنش)")] ERR_POS_INVALID_DATA  = 102,
        [Description("نوع تراکنش دریافتی از پوز در پاسخ نامعتبر است")] ERR_PC_INVALID_REC_PROCESS_CODE  = 103,
        [Description("مبلغ وارد شده یا مبلغ دریافتی از پوز در پاسخ نامعتبر است")] ERR_PC_INVALID_AMOUNT  = 104,
        /// <summary>
        /// PAYERID_INPUT_INVALID_PC_ERR (105) and PAYID_INPUT_INVALID_PC_ERR (116) have the same
        /// description text, so PersianMessage alone does not tell them apart, but Code and Message
        /// do.
        /// </summary>
        [Description("شناسه پرداخت وارد شده نامعتبر است")] PAYERID_INPUT_INVALID_PC_ERR  = 105,
        [Description("Timeout انتظار برای دریافت پاسخ از پوز در پورت سریال نامعتبر است")] ERR_PC_INVALID_INPUT_TIMEOUT  = 106,
        [Description("زمان انتظار برای دریافت داده ها از پوز در پورت سریال به پایان رسید")] ERR_PC_PORT_TIMEOUT_FOR_REC  = 107,
        [Description("تراکنش ناموفق: پاسخی از سرور دریافت نشد")] ERR_POS_RESPONSE_RECEIVED_TOO_LATE  = 108,
        [Description("تراکنش ناموفق: موجودی کافی نیست، سرور پایین است یا...")] ERR_POS_FAILED_TRANSACTION  = 109,
        [Description("تراکنش ناموفق: خطای پرینتر")] PRINTER_POS_ERR  = 110,
        [Description("تراکنش ناموفق: خطای ارتباط")] COMMUNICATION_POS_ERR  = 111,
        [Description("تراکنش ناموفق: خطا در ارسال تسویه، ریورسال یا ایجاد تراکنش")] ERR_POS_TO_SEND_TRANSACTION  = 112,
        [Description("نام پورت سریال وارد شده نامعتبر است")] PORTNAME_INPUT_INVALID_PC_ERR = 113,
        [Description("تراکنش ناموفق: توسط کاربر کنسل شد")] ABORT_USER_POS_ERR = 114,
        [Description("شناسه قبض وارد شده نامعتبر است")] BILLID_INPUT_INVALID_PC_ERR = 115,
        [Description("شناسه پرداخت وارد شده نامعتبر است")] PAYID_INPUT_INVALID_PC_ERR = 116,
        [Description("خطا در بازکردن پورت سریال")] ERR_PC_PORT_OPEN_FAILED = 117,
        [Description("خطای امنیتی: خطا در ارسال اطلاعات روی پورت سریال")] ERR_PC_PORT_ACCESS_FAILED = 118,
        [Description("پورت انتخاب شده، پورت سریال نمی باشد")] ERR_PC_INVALID_PORT_STATE  = 119,
        [Description("یک یا چند مشخصه پورت سریال نامعتبر است")] ERR_PC_INVALID_PORT_PARAMETERS = 120,
        [Description("نام پورت سریال نامعتبر است")] ERR_PC_INVALID_PORT_NAME = 121,
        [Description("خطا در ارسال اطلاعات روی پوز: ورودی Null است")] ERR_PC_NULL_STR_TO_WRITE_IN_PORT = 122,
        [Description("خطای پایان زمان در ارسال اطلاعات روی پورت سریال")] ERR_PC_PORT_TIMEOUT_FOR_SEND  = 123,
        [Description("کارت روی پوز کشیده نشده است")] FAILED_SWIPE_CARD_POS_ERR = 124,
        [Description("شناسه حساب وارد شده نامعتبر است")] ERR_PC_INVALID_INPUT_ACCOUNT_ID = 125,
        [Description("شناسه حساب دریافتی از پی سی برای تراکنش پرداخت نامعتبر است")] ERR_POS_INVALID_INPUT_ACCOUNT_ID  = 126,
        [Description("شناسه حساب دریافتی از پوز برای تراکنش پرداخت نامعتبر است")] ERR_POS_INVALID_INPUT_PAYERID  = 127,
        [Description("مبلغ دریافتی از پی سی نامعتبر است")] ERR_POS_INVALID_INPUT_AMOUNT  = 128,
        [Description("شماره پیگیری دریافتی از پوز نامعتبر است")] ERR_POS_INVALID_INPUT_REFERENCE_NUMBER = 129,
        [Description("شناسه قبض دریافتی از پی سی نامعتبر است")] ERR_POS_INVALID_INPUT_BILL_ID = 130,
        [Description("شناسه پرداخت دریافتی از پی سی نامعتبر است")] ERR_POS_INVALID_INPUT_PAYMENT_ID = 131,
        [Description("داده های اضافی دریافتی از پی سی نامعتبر است")] ERR_POS_INVALID_INPUT_ADDITIONAL_DATA = 132,
        [Description("مبلغ کل دریافتی از پی سی در تراکنش پرداخت چندوجهی نامعتبر است")] ERR_POS_INVALID_INPUT_MULTI_PAYMENT_AMOUNT = 133,
        [Description("تایید داده های دریافتی از پی سی انجام نشد")] ERR_POS_UNCONFIRM_REC_DATA = 134,
        /// <summary>
        /// Values jump from 134 to 161, with no member in between. The device switch sends codes in
        /// that gap to InvalidTransaction.
        /// </summary>
        [Description("داده های پرداخت چندوجهی نامعتبر است")] ERR_PC_INVALID_INPUT_MULTI_PAYMENT_REQUEST_LIST = 161,
        [Description("مبلغ وارد شده در پرداخت چندحسابی نامعتبر است")] ERR_PC_INVALID_INPUT_MULTI_PAYMENT_AMOUNT = 162,
        [Description("شماره پیگیری وارد شده نامعتبر است")] ERR_PC_INVALID_INPUT_REFERENCE_NUMBER = 163,
        [Description("داده های رسیده به پوز یا پی سی نامعتبر است (خطای CRC)")] ERR_POS_PC_CRCERROR_INVALID_DATA = 164,
        [Description("نوع اتصال وارد شده نامعتبر است (tcp/ip یا Serial)")] ERR_PC_INVALID_POSPC_COMMUNICATION_TYPE = 165,
        [Description("پورت بستر ip/tcp وارد شده نامعتبر است (1024: MIN، 65535: MAX)")] ERR_PC_INVALID_INPUT_TCP_SOCKET_PORT = 166,
        [Description("Timeout وارد شده برای دریافت اطلاعات از پوز روی بستر ip/tcp نامعتبر است")] ERR_PC_INVALID_INPUT_TCP_SOCKET_RECEIVED_TIMEOUT = 167,
        [Description("خطا در ساخت سوکت روی بستر tcp/ip")] FAILED_SOCKET_TCP_PC_ERR = 168,
        [Description("خطا در ارسال اطلاعات از پوز روی بستر tcp/ip")] FAILED_MSG_SEND_SOCKET_TCP_PC_ERR = 169,
        [Description("خطا در دریافت اطلاعات از پوز روی tcp/ip بستر")] ERR_PC_TCP_SOCKET_RECEIVED_MSG_FAILED = 170,
        [Description("خطا در فرمت پیام پذیرنده")] ERR_PC_INVALID_INPUT_MERCHANT_MESSAGE = 171,
        [Description("خطا در آماده سازی اطلاعات برای ارسال")] FAILED_MSG_TLV_PREPARE_PC_ERR = 172,
        [Description("خطا در دریافت اطلاعات از پوز")] REC_FOR_EXCEPTION_PORT_PC_ERR = 173,
        [Description("خطا در دریافت اطلاعات از پوز (دریافت NULL)")] ERR_PC_NULL_STR_IN_READ_PORT = 174,
        [Description("خطا در محاسبه CRC")] ERR_PC_CALCULATE_CRC_ERROR = 175,
        [Description("داده های اضافی پذیرنده نامعتبر است")] ERR_PC_INVALID_INPUT_MERCHANT_FIELD = 176,
        /// <summary>
        /// 200 is the highest value and matches the last explicit case in the device switch.
        /// </summary>
        [Description("دیگر")] ERR_POS_PC_OTHER = 200
    }
}
