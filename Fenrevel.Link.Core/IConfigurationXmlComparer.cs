/*
 * Reports whether configuration XML contents are equal; it takes no arguments, so its inputs come
 * from the implementation.
 */
namespace Fenrevel.Link.Core
{
    public interface IConfigurationXmlComparer
    {
        bool ContentsEqual();
    }
}
