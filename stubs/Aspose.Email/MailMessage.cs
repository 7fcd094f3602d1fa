// Stand-in for Aspose.Email (a paid library that NuGet here doesn't serve): the members of
// MailMessage and SaveOptions that SyviNex calls, handing the work on to MimeKit.
using System;
using MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        internal MimeMessage Mime { get; private set; }

        public string Subject
        {
            get { return Mime.Subject; }
        }

        public DateTime Date
        {
            get { return Mime.Date.UtcDateTime; }
        }

        /// <summary>Reads an .eml file; a leading mbox "From " line is read past.</summary>
        public static MailMessage Load(string path)
        {
            return new MailMessage { Mime = MimeMessage.Load(path) };
        }
    }

    public class SaveOptions
    {
        public static SaveOptions DefaultEml { get; } = new SaveOptions();
    }
}
