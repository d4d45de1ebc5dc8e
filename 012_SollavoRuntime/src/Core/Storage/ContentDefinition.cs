namespace Sollavo.Core.Storage
{
    /// <summary>
    /// A content type of a container definition: how its contents are kept.
    /// </summary>
    public class ContentDefinition
    {
        public ContentDefinition(IContentFactory contentFactory)
        {
            ContentFactory = contentFactory;
        }

        public IContentFactory ContentFactory { get; private set; }
    }
}
