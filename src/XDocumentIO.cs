/*
 * Loads objects from XML files and saves them to XML files, through the IXDocReadable and
 * IXDocWritable interfaces. Reading loads the document, builds a new T and fills it from the root
 * element. Writing truncates or creates the file and writes the document's text as UTF-8.
 */
using System.Xml.Linq;
using UnityEngine;
using System;
using System.IO;
using System.Security;
using System.Xml;
using System.Text;

public static class XDocumentIO {
    public static T CreateFromXDocument<T>(string filepath) where T : class, IXDocReadable, new() {
        XDocument xdoc = null;
        try {
            xdoc = XDocument.Load(filepath);
        } catch (Exception e) {
            Debug.LogWarning("Loading File Failed: " + e.Message);
            // On a load failure this returns null instead of throwing, so callers can fall back to
            // a default object.
            return null;
        }

        T ret = new T();

        // Exceptions thrown by FromXElement are not caught here and reach the caller.
        ret.FromXElement(xdoc.Root);

        return ret;
    }
    
    public static void WriteToXDocument<T>(string filePath, T obj) where T : class, IXDocWritable {
        XDocument xdoc = new XDocument();
        
        FileStream fs;
        try {
            // FileMode.Create truncates an existing file, so a shorter document leaves no old
            // bytes behind.
            fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
        } catch (SecurityException e) {
            Debug.LogError("Failed to write Plot Types: " + e.Message);
            return;
        } catch (XmlException e) {
            Debug.LogError("Failed to write Plot Types: " + e.Message);
            return;
        }
        
        xdoc.Add(obj.ToXElement());
        
        UTF8Encoding enc = new UTF8Encoding();
        // XDocument.ToString omits the XML declaration and GetBytes adds no byte-order mark, so
        // the file begins with the root element.
        fs.Write(enc.GetBytes(xdoc.ToString()), 0, enc.GetByteCount(xdoc.ToString()));
        fs.Close();
    }
}
