/*
 * Holds one chat message: sender, recipient, text and time, as strings.
 */
namespace DrameTia.Model
{
    public class ChatModel
    {
        public string txtFrom { get; set; }
        public string txtTo { get; set; }
        public string txt { get; set; }
        public string txttime { get; set; }
    }
}
