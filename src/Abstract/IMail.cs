/*
 * Contract with a settable AddressTo, attachments added by file path, and a send method that takes
 * the body text and returns a bool.
 */
namespace Model.Abstract {

    public interface IMail {
        bool send(string body);
        void addAttachmentFile(string pathFile);
        string AddressTo { get; set; }
    }
}
