/*
 * Parses the given text into an HtmlElementCollection once in the constructor, then answers every
 * request by delegating to that collection: lookups by id or name, writing the document back out
 * as a string, and gathering elements by tag.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security.Permissions;

namespace TelmeDor
{
    public class HtmlDocument
    {
        private HtmlElementCollection element;

        public HtmlElement GetElementById(string id)
        {
            return element.GetElementById(id);
        }
        public HtmlElement GetElementByName(string name)
        {
            return element.GetElementByName(name);
        }
        public string WriteHtmlDocument()
        {
            return element.WriteHtmlElementCollection();
        }
        public List<HtmlElement> GetAllElement(string tag)
        {
            // Each call passes a new list for the collection to fill, so callers get a separate
            // result list every time.
            List<HtmlElement> list = new List<HtmlElement>();
            element.GetAllElement(tag, list);
            return list;
        }
        public HtmlDocument(string text)
        {
            element = new HtmlElementCollection(text);
        }
    }

}
