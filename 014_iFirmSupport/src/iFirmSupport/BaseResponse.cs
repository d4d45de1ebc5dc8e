/*
 * Base for response models, carrying only the response's Origin text.
 */
namespace iFirmSupport
{
    internal abstract class BaseResponse
    {
        public string Origin { get; set; }
    }
}
