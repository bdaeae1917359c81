/*
 * Holds one payment request: whether given, number, amount, operator name and date.
 */
namespace DrameTia.Model
{
    public class PaytmModel
    {
        public bool IsGiven { get; set; }
        public string No { get; set; }
        public decimal ReqstAmt { get; set; }
        public string OpName { get; set; }
        public string Date { get; set; }
    }
}
