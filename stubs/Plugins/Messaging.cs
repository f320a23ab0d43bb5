// Stand-in for the Xam.Plugins.Messaging plug-in, which no registry here serves: the phone's
// SMS app, dialer and mail app. Each writes what it was given as a device line on standard output.
using System;

namespace Plugin.Messaging
{
    public class CrossMessaging
    {
        public static CrossMessaging Current { get; } = new CrossMessaging();

        public SmsMessenger SmsMessenger { get; } = new SmsMessenger();
        public PhoneDialer PhoneDialer { get; } = new PhoneDialer();
        public EmailMessenger EmailMessenger { get; } = new EmailMessenger();
    }

    public class SmsMessenger
    {
        /// <summary>
        /// False on a phone that cannot send SMS, as a test sets it; a new phone can.
        /// </summary>
        public bool CanSendSms { get; set; } = true;

        public void SendSms(string recipient)
        {
            Console.WriteLine("sms: " + recipient);
        }
    }

    public class PhoneDialer
    {
        public bool CanMakePhoneCall => true;

        public void MakePhoneCall(string number, string name = null)
        {
            Console.WriteLine($"dialer: {number} {name}".TrimEnd());
        }
    }

    public class EmailMessage
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class EmailMessageBuilder
    {
        readonly EmailMessage message = new EmailMessage();

        public EmailMessageBuilder To(string to)
        {
            message.To = to;
            return this;
        }

        public EmailMessageBuilder Subject(string subject)
        {
            message.Subject = subject;
            return this;
        }

        public EmailMessageBuilder Body(string body)
        {
            message.Body = body;
            return this;
        }

        public EmailMessage Build() => message;
    }

    public class EmailMessenger
    {
        public bool CanSendEmail => true;

        public void SendEmail(EmailMessage message)
        {
            // One line: the body's line breaks are written as \n.
            var body = (message.Body ?? "").Replace("\r\n", "\n").Replace("\n", "\\n");
            Console.WriteLine($"email: to {message.To} subject {message.Subject} body {body}");
        }
    }
}
