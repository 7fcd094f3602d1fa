// Stand-in for the EWS Managed API's items (see ExchangeService.cs): an EmailMessage is saved into
// the local store as an .eml file of its MimeContent, the file's time set from
// PR_MESSAGE_DELIVERY_TIME (0x0E06). The store keeps no contacts, appointments or tasks: their
// classes are here for MigrateToOffice365's imports of those, which nothing calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum MapiPropertyType
    {
        Integer,
        SystemTime
    }

    public enum BodyType
    {
        HTML,
        Text
    }

    public enum FileAsMapping
    {
        None,
        LastCommaFirst
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone,
        HomeFax, HomePhone, HomePhone2, Isdn, MobilePhone, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            Tag = tag;
            MapiType = mapiType;
        }

        public int Tag { get; private set; }
        public MapiPropertyType MapiType { get; private set; }
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; private set; }
        public byte[] Content { get; private set; }
    }

    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public BodyType BodyType { get; private set; }
        public string Text { get; private set; }

        public static implicit operator MessageBody(string text)
        {
            return new MessageBody(BodyType.HTML, text);
        }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryOrRegion { get; set; }
        public string PostalCode { get; set; }
    }

    public class AttachmentCollection : Dictionary<string, byte[]>
    {
        /// <summary>
        /// A second attachment with the same name replaces the first here, whereas EWS keeps both.
        /// </summary>
        public void AddFileAttachment(string name, byte[] content)
        {
            this[name] = content;
        }
    }

    public class Item
    {
        protected readonly ExchangeService service;

        public Item(ExchangeService service)
        {
            this.service = service;
        }

        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public string ItemClass { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        public virtual void Save(FolderId parentFolderId)
        {
            throw new NotSupportedException("The local store keeps only e-mail messages.");
        }
    }

    public class EmailMessage : Item
    {
        private readonly Dictionary<int, object> extendedProperties = new Dictionary<int, object>();

        public EmailMessage(ExchangeService service) : base(service)
        {
        }

        public MimeContent MimeContent { get; set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            // Only the tag is kept, and only 0x0E06 is read on Save, so other properties such as
            // 0x0E07 are dropped; EWS stores every extended property on the item.
            extendedProperties[definition.Tag] = value;
        }

        /// <summary>Writes the message's MIME into the folder as a new .eml file.</summary>
        public override void Save(FolderId parentFolderId)
        {
            if (MimeContent == null)
            {
                // Without MimeContent this throws NotSupportedException, whereas EWS would create
                // the item from its Subject and Body.
                base.Save(parentFolderId);
            }
            // Each call writes a new file under a fresh GUID name, and the message gets no Id,
            // unlike EWS, which assigns one on Save.
            string path = Path.Combine(service.GetFolderPath(parentFolderId), Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllBytes(path, MimeContent.Content);
            object deliveryTime;
            if (extendedProperties.TryGetValue(0x0E06, out deliveryTime) && deliveryTime is DateTime && ((DateTime)deliveryTime).Year > 1601)
            {
                File.SetLastWriteTimeUtc(path, ((DateTime)deliveryTime).ToUniversalTime());
            }
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
        }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public FileAsMapping FileAsMapping { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string Manager { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string JobTitle { get; set; }
        public string AssistantName { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; } = new Dictionary<PhysicalAddressKey, PhysicalAddressEntry>();
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; } = new Dictionary<EmailAddressKey, EmailAddress>();
        public Dictionary<PhoneNumberKey, string> PhoneNumbers { get; } = new Dictionary<PhoneNumberKey, string>();
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service)
        {
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service)
        {
        }

        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
    }
}
