// Stand-in for Prime31's EtceteraAndroid plug-in: the phone's review prompt and e-mail composer.
// It shows nothing; it records what was asked for the host to read.
namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static string reviewTitle, reviewMessage, emailSubject, emailBody;

        public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
        {
            reviewTitle = title;
            reviewMessage = message;
        }

        public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
        {
            emailSubject = subject;
            emailBody = text;
        }
    }
}
