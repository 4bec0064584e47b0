/*
 * Read-only FAQ entry holding an id, a question and an answer, built either from the values or
 * from a deserialized FaqItem.
 */
namespace ZALNETRO.XMLConfigurator.Models
{
    public class SupportFaq
    {
        public SupportFaq(int id, string question, string answer)
        {
            this.Id = id;
            this.Question = question;
            this.Answer = answer;
        }

        /// <summary>
        /// Copies the three FaqItem fields as they are, without trimming.
        /// </summary>
        public SupportFaq(FaqItem f) : this(f.Id, f.Question, f.Answer)
        { }

        public int Id { get; private set; }
        public string Question { get; private set; }
        public string Answer { get; private set; }
    }
}
