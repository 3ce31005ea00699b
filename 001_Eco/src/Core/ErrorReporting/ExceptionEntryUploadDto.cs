/*
 * Fields serialized as the JSON crash report; SendToBugreports fills them from the innermost
 * exception plus version, platform, language, session id and reporting user.
 */
namespace Eco.Core.ErrorReporting
{
    public class ExceptionEntryUploadDto
    {
        public string Category { get; set; }

        public string       Type       { get; set; }
        public string?      Message    { get; set; }
        public string?      Source     {get;set;}
        public string?      HelpLink   { get; set; } 
        public string       StackTrace { get; set; } = string.Empty;
        public int          HResult    { get; set; } = 0;
        public string?      ReportingUser { get; set; } 

        public string?      Version    { get; set; }
        public string?      OS         { get; set; }
        public string?      Language   { get; set; }
        public Guid         SessionId  { get; set; }
        /// <summary>
        /// The reporter always leaves this null.
        /// </summary>
        public string?      Token      { get; set; } = null;
        public string       Tags       { get; set; } = string.Empty;
    }
}
