// Stand-in for Aspose.Email.Mapi (a paid library that NuGet here doesn't serve): MapiMessage
// keeps a mail's MIME, subject, class and delivery time, and the plain data classes that
// MigrateToOffice365's contact, calendar, note and task imports read.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Email.Mapi
{
    [Serializable]
    public class MapiMessage
    {
        private byte[] mime;

        public string Subject { get; set; }
        public string MessageClass { get; set; }
        public DateTime DeliveryTime { get; set; }

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                message.Mime.WriteTo(stream);
                return new MapiMessage { mime = stream.ToArray(), Subject = message.Subject, MessageClass = "IPM.Note", DeliveryTime = message.Date };
            }
        }

        /// <summary>Writes the message's MIME to path.</summary>
        public void Save(string path, SaveOptions options)
        {
            // options is ignored and the stored MIME is written whatever format it names, whereas
            // Aspose writes the format the SaveOptions select, such as an .msg file for
            // DefaultMsg.
            File.WriteAllBytes(path, mime);
        }

        /// <summary>The message as its item type: every message here is a mail note.</summary>
        public object ToMapiMessageItem()
        {
            // Returns the MapiMessage itself whatever MessageClass holds, so a check for
            // MapiContact, MapiCalendar, MapiTask or MapiNote never matches; Aspose returns an
            // item of the type that the class names.
            return this;
        }
    }

    public class MapiAttachment
    {
        public string FileName { get; set; }
        public byte[] BinaryData { get; set; }
    }

    public class MapiNote
    {
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class MapiCalendar
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<MapiAttachment> Attachments { get; } = new List<MapiAttachment>();
    }

    public class MapiTask
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public List<MapiAttachment> Attachments { get; } = new List<MapiAttachment>();
    }

    public class MapiContact
    {
        public string Body { get; set; }
        public MapiContactNamePropertySet NameInfo { get; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();
    }

    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
        public string Assistant { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string PersonalHomePage { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string PostOfficeBox { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; } = new MapiContactElectronicAddress();
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }
}
