/*
 * Contract for types that load their own state from an XElement.
 */
using System.Xml.Linq;

public interface IXDocReadable
{
    void FromXElement(XElement element);
}
