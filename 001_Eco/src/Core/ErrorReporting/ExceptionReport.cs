/*
 * A plain record of one exception report: numeric id with version, type, exception text, stack,
 * details and reporting user.
 */
namespace Eco.Core.ErrorReporting
{
    public class ExceptionReport
    {
        public int      Id               { get; set; }
        public string   Version          { get; set; }
        public string   Type             { get; set; }
        public string   Exception        { get; set; }
        public string   Stack            { get; set; }
        public string   Details          { get; set; }
        public string   ReportingUser    { get; set; }
}
}
