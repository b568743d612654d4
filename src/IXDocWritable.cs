/*
 * Contract for types that turn their own state into an XElement.
 */
using System.Xml.Linq;

public interface IXDocWritable
{
    XElement ToXElement();
}
