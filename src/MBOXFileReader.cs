using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;

namespace SyviNex
{
    /// <summary>
    /// Splits an mbox file into one .eml file per message under a temp folder and records each
    /// message's path, folder and Gmail labels.
    /// </summary>
    public class MBOXFileReader
    {
        public List<string> GoogleTakeOutFolderList { get; set; }
        public List<mbox_mime_items> _emlPathList { get; set; }
        public string tempPath { get; set; }


        //MBOX File reader
        public bool checkMbox(string mboxPath)
        {
            bool ret = false;
            try
            {
                using (FileStream fs = File.OpenRead(mboxPath))
                using (StreamReader sr = new StreamReader(fs, Encoding.Default, true, 1024))
                {
                    string sLine = sr.ReadLine();
                    if (!string.IsNullOrEmpty(sLine))
                    {
                        if (sLine.StartsWith("From ") || sLine.StartsWith("From:"))
                        {
                            ret = true;
                        }
                    }
                }
            }
            catch
            {

            }
            return ret;
        }
        /// <summary>
        /// Splits on backslashes only and skips empty segments, so "Inbox\\Sub\\" becomes two
        /// nested levels under sourcePath.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {

            if (!string.IsNullOrEmpty(append))
            {
                var split = append.Split(@"\".ToCharArray());
                foreach (var item in split)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        sourcePath = Path.Combine(sourcePath, item);
                    }
                }
            }
            return sourcePath;
        }

        /// <summary>
        /// Deletes on a best-effort basis: it removes files, then subfolders, then the folder
        /// itself, and ignores every individual failure. It returns false only when the folder does
        /// not exist, so true does not mean everything was removed.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {

            try
            {
                if (!Directory.Exists(folderPath))
                    return false;
                try
                {
                    var files = Directory.GetFiles(folderPath);
                    foreach (var file in files)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                if (recursive)
                {
                    try
                    {
                        var subdirs = Directory.GetDirectories(folderPath);
                        foreach (var subdir in subdirs)
                        {
                            try
                            {
                                EraseDirectory(subdir, recursive);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    // This delete is non-recursive, so it fails silently if anything above could
                    // not be removed.
                    Directory.Delete(folderPath);
                }
                catch
                {
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each byte becomes two lowercase hex digits (0x0A gives "0a"), so a 16-byte MD5 digest
        /// gives 32 characters.
        /// </summary>
        static string GetMd5Hash(byte[] data)
        {
            var sBuilder = new StringBuilder();
            for (var i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
        public static string Hash(string data)
        {
            using (var md5 = MD5.Create())
            {
                return GetMd5Hash(md5.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }

        }
        public string ReplaceInvalidChars(string filename)
        {
            // Each invalid file-name character becomes "_", e.g. "a:b" gives "a_b" on Windows.
            return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
        }
        private string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
        public static string DecodeMimeHeader(string input)
        {
            string label = input;
            try
            {
                // Closes an encoded word that was cut off before its "?=" terminator, so the regex
                // can still match it.
                if (!input.EndsWith("?="))
                {
                    input = input + "?=";
                }

                // Only the first encoded word is decoded, and any text around it is dropped from
                // the result.
                var match = System.Text.RegularExpressions.Regex.Match(input, "=\\?(?<charset>.*?)\\?(?<encoding>[QqBb])\\?(?<text>.*?)\\?=");

                if (!match.Success)
                {
                    return label;
                }

                var charset = match.Groups["charset"].Value;
                var encoding = match.Groups["encoding"].Value.ToUpper();
                var text = match.Groups["text"].Value;



                switch (encoding)
                {
                    case "Q":
                        {
                            // In Q encoding an underscore stands for a space.
                            text = text.Replace("_", " ");
                            return DecodeQuotedPrintable(text, charset);
                        }
                    case "B":
                        {
                            return System.Text.Encoding.GetEncoding(charset).GetString(System.Convert.FromBase64String(text));
                        }
                }
            }
            catch
            {
            }
            // An unknown charset, bad base64 or an unmatched encoding falls back to the original
            // input.
            return label;
        }

        static string DecodeQuotedPrintable(string input, string charset = "utf-8")
        {
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(charset);

            var bytes = new List<byte>();

            for (var i = 0; i < input.Length; i++)
            {
                try
                {
                    // "=XX" is decoded only when two characters follow the '='. A trailing "=" or
                    // "=4" is kept as literal bytes.
                    if (input[i] == '=' && i + 2 < input.Length)
                    {
                        string hex = input.Substring(i + 1, 2);

                        // Invalid hex throws and the catch skips only the '='. The next two
                        // characters are then added as plain bytes.
                        bytes.Add(System.Convert.ToByte(hex, 16));

                        i = i + 2;
                    }
                    else
                    {
                        // Other characters are cast to a byte, which keeps only their low 8 bits.
                        bytes.Add((byte)input[i]);
                    }
                }
                catch
                {
                }

            }
            return encoding.GetString(bytes.ToArray());
        }
        public List<mbox_mime_items> MboxReader(string mboxPath, bool mboxCheck = false, IProgressCallback _callback = null, System.Windows.Forms.Label pr_status = null)
        {
            // Each call resets both result lists.
            _emlPathList = new List<mbox_mime_items>();
            GoogleTakeOutFolderList = new List<string>();
            // The folder name comes from the MD5 of the path, so the same mbox path always maps to
            // the same folder.
            string tempDir = "mbox-output-" + ReplaceInvalidChars(MBOXFileReader.Hash(mboxPath));
            // A tempPath the caller has already set is used as given and is not created here.
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = PathCombine(System.IO.Path.GetTempPath(), tempDir);
                if (!Directory.Exists(tempPath))
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
            }
            try
            {
                string tempFolder = "";
                try
                {
                    if (string.IsNullOrEmpty(tempFolder))
                    {
                        // Any earlier output in this folder is erased first, so stale .eml files
                        // from a previous run are not mixed in.
                        tempFolder = PathCombine(tempPath, tempDir);

                        if (Directory.Exists(tempFolder))
                        {
                            EraseDirectory(tempFolder, true);
                            System.IO.Directory.CreateDirectory(tempFolder);
                        }
                        else
                        {
                            Directory.CreateDirectory(tempFolder);
                        }
                    }

                }
                catch
                {
                }
                // If the check fails, the empty folder is still created and an empty list is
                // returned.
                if (checkMbox(mboxPath))
                {
                    using (FileStream fs = File.OpenRead(mboxPath))
                    using (StreamReader sr = new StreamReader(fs, Encoding.Default, true, 1024))
                    {
                        StringBuilder _sb = new StringBuilder();
                        int index = 0;
                        string sLine = null;
                        bool google_takeout = false;
                        string folderName = "Mail";
                        string[] labels = null;
                        bool x_html = false;
                        var checkMboxType = Path.GetExtension(mboxPath);
                        string mbox_start = "From ";

                        // For .vmbx files, messages are separated by "From:" header lines rather
                        // than "From " lines.
                        if (checkMboxType.ToLower() == ".vmbx")
                        {
                            mbox_start = "From:";

                        }

                        while ((sLine = sr.ReadLine()) != null)
                        {
                            if (!string.IsNullOrEmpty(sLine))
                            {
                                // Strips x-html wrapper tags and marks the current message as HTML
                                // until it is written out.
                                if (sLine.ToLower().Contains("x-html>"))
                                {
                                    sLine = sLine.Replace("<x-html>", "");
                                    sLine = sLine.Replace("</x-html>", "");
                                    sLine = sLine.Replace("<X-HTML>", "");
                                    sLine = sLine.Replace("</X-HTML>", "");
                                    x_html = true;
                                }
                                if (x_html)
                                {
                                    if (sLine.StartsWith("From ???@???"))
                                    {
                                        // Once seen in an x-html message, "From ???@???" becomes
                                        // the separator for the rest of the file.
                                        mbox_start = "From ???@???";
                                    }
                                    if (sLine.StartsWith("Content-Type"))
                                    {
                                        // Replaces a multipart Content-Type up to its first ';'
                                        // with text/html, e.g. "Content-Type:
                                        // multipart/alternative; boundary=x" becomes
                                        // "Content-Type: text/html; boundary=x".
                                        sLine = System.Text.RegularExpressions.Regex.Replace(sLine, @"Content-Type: multipart(.|\n)*?;", "Content-Type: text/html;");
                                    }
                                }
                                try
                                {
                                    if (sLine.StartsWith("X-Gmail-Labels:"))
                                    {
                                        google_takeout = true;
                                        folderName = sLine.Replace("X-Gmail-Labels:", "");
                                        folderName = folderName.Trim();
                                        labels = folderName.Split(',');
                                        // Only the first label becomes the folder. All labels are
                                        // kept in labels.
                                        folderName = labels[0];
                                        if (folderName.ToLower().Contains("=?utf-8?"))
                                        {
                                            folderName = DecodeMimeHeader(folderName.Trim());

                                        }

                                        if (folderName.Contains("/"))
                                        {
                                            // Turns Gmail's nested label "A/B" into "A\\B" so
                                            // PathCombine-style splitting treats it as nested
                                            // folders.
                                            folderName = folderName.Replace("/", "\\");
                                        }
                                        // Duplicates added here are removed by the Distinct call
                                        // after the loop.
                                        GoogleTakeOutFolderList.Add(folderName);
                                    }
                                }
                                catch
                                {

                                }


                            }
                            if (mboxCheck)
                            {
                                // index counts messages already written. In check mode, reading
                                // stops on the first line after the fourth message.
                                if (index > 3)
                                {
                                    break;
                                }
                            }
                            try
                            {
                                // A separator line or the last line of the file closes the message
                                // collected so far. Header values parsed above belong to that
                                // message.
                                if (sLine.StartsWith(mbox_start) || sr.EndOfStream)
                                {
                                    // The last line of the file joins the current message unless
                                    // it is a separator or a "From MBOX_EXPORT" line.
                                    if (sr.EndOfStream && !sLine.StartsWith(mbox_start) && !sLine.Contains("From MBOX_EXPORT"))
                                    {
                                        _sb.AppendLine(sLine);
                                    }
                                    if (_sb.Length > 0)
                                    {//write out e-mail to file
                                        string emlData = _sb.ToString();

                                        // D8 zero-pads the sequence number, so message 42 becomes
                                        // "00000042.eml" and file names sort in reading order.
                                        string emlFile = index.ToString("D8");
                                        string emlPath = PathCombine(tempFolder, emlFile + ".eml");
                                        if (x_html)
                                        {
                                            x_html = false;
                                        }
                                        File.WriteAllText(emlPath, emlData);

                                        // Unlabelled messages add the default "Mail" folder.
                                        if (!GoogleTakeOutFolderList.Contains(folderName))
                                        {
                                            GoogleTakeOutFolderList.Add(folderName);
                                        }
                                        mbox_mime_items fileItems = new mbox_mime_items();
                                        fileItems.email_file_path = emlPath;
                                        fileItems.folder_name = folderName;
                                        fileItems.labels = labels;
                                        fileItems.google_takeout = google_takeout;
                                        _emlPathList.Add(fileItems);

                                        index++;

                                        if (_callback != null)
                                        {
                                            _callback.SetText("Please wait - reading MBOX Messages : " + index.ToString());
                                        }
                                        if (pr_status != null)
                                        {
                                            if (pr_status.InvokeRequired)
                                            {
                                                // Progress text must be set on the label's UI
                                                // thread. Invoke waits until that update has run.
                                                pr_status.Invoke(new MethodInvoker(delegate ()
                                                {
                                                    try
                                                    {
                                                        pr_status.Text = "Please wait - reading MBOX Messages : " + index.ToString();
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }));
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    pr_status.Text = "Please wait - reading MBOX Messages : " + index.ToString();
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                    /* create new _sb for new e-mail, but only if e-mail wasn't the last line in the file */
                                    if (!sr.EndOfStream)
                                    {
                                        // Per-message state is reset only after the previous
                                        // message has been written. The separator line stays as
                                        // the first line of the new .eml.
                                        google_takeout = false;
                                        folderName = "Mail";
                                        labels = null;
                                        _sb = new StringBuilder();
                                        //add e-mail start line into new _sb
                                        if (!sLine.StartsWith("From MBOX_EXPORT"))
                                        { _sb.AppendLine(sLine); }
                                    }
                                }//other lines
                                else
                                {
                                    // Empty lines still reach this point and are kept in the
                                    // message body.
                                    if (!sLine.Contains("From MBOX_EXPORT"))
                                    {
                                        _sb.AppendLine(sLine);
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }//main while loop ends here

                    }

                }
                if (GoogleTakeOutFolderList != null && GoogleTakeOutFolderList.Count > 0)
                {
                    // Removes repeated folder names while keeping the order in which they first
                    // appeared.
                    GoogleTakeOutFolderList = GoogleTakeOutFolderList.Distinct().ToList();
                }
            }
            catch
            {
            }
            return _emlPathList;
        }
    }
}
