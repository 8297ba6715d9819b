/*
 * Declares an empty class with no fields, properties or methods.
 */
namespace LiveVideoDownload.model
{
    public class DataItemCrop
    {
    }
}
