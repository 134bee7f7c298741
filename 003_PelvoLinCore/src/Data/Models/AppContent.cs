/*
 * Plain data holder for app texts, each kept as a pair of En and El strings, plus the time the
 * shop pins were last updated.
 */
namespace PelvoLin.Core.Data.Models
{
    public class AppContent
    {
        public string TermsAndconditionsEn { get; set; }
        public string TermsAndconditionsEl { get; set; }
        public string AboutUsEn { get; set; }
        public string AboutUsEl { get; set; }
        public System.DateTime ShopPinsLastUpdated { get; set; }
        public string DataProcessingEn { get; set; }
        public string DataProcessingEl { get; set; }
    }
}
