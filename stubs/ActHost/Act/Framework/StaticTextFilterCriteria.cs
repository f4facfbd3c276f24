// Stand-in for the CRM SDK's filter given as SQL text; the stand-in has no SQL, so it keeps every record.
namespace Act.Framework
{
    public class StaticTextFilterCriteria : IFilterCriteria
    {
        public StaticTextFilterCriteria(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
