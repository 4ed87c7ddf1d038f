/*
 * Parses a limited HTML-like markup into a tree and writes it back. HtmlElementCollection calls
 * HtmlElement repeatedly on one shared ref string, and each element strips its own text off the
 * front. That text is the text before it, the start tag with name="value" attributes, inner text,
 * children or a script body, the closing tag, and any trailing text. Parse errors are thrown as
 * ApplicationException, with the tag or attribute name added at each level.
 * WriteHtmlElementCollection rebuilds the text, and the lookup methods search the tree
 * depth-first.
 */
namespace TelmeDor
{
    using System;
    using System.Collections.Generic;

    public class HtmlElementCollection
    {
        private List<HtmlElement> theCollection = new List<HtmlElement>();

        /// <summary>
        /// Builds elements until the text is used up or exactly "\r\n" is left; any other leftover
        /// must hold a '&lt;', or Literal2 throws. Empty text gives an empty collection.
        /// </summary>
        public HtmlElementCollection(string text)
        {
            while (text.Length > 0)
            {
                if(text == "\r\n")
                    return;
                theCollection.Add(new HtmlElement(ref text));
            }
        }
        /// <summary>
        /// Joins the written elements in order; text around them comes from each element's own
        /// OuterTextPre and OuterTextPost.
        /// </summary>
        public string WriteHtmlElementCollection()
        {
            string ret = "";
            foreach (HtmlElement h in theCollection)
                ret += h.WriteHtmlElement();
            return ret;
        }

        public HtmlElement this[int i]
        {
            get
            {
                return theCollection[i];
            }

            set
            {
                theCollection[i] = value;
            }
        }

        /// <summary>
        /// Adds matches in depth-first pre-order: each element before its children.
        /// </summary>
        public void GetAllElement(string tag, List<HtmlElement> ret)
        {
            foreach (HtmlElement htmlElement in this.theCollection)
            {
                htmlElement.GetAllElement(tag, ret);
            }
        }

        /// <summary>
        /// Returns the first match in document order, depth-first, or null when none matches.
        /// </summary>
        public HtmlElement GetElementById(string id)
        {
            foreach (HtmlElement h in this.theCollection)
            {
                HtmlElement ret = h.GetElementById(id);
                if (ret != null)
                    return ret;
            }
            return null;
        }

        public HtmlElement GetElementByName(string name)
        {
            foreach (HtmlElement h in this.theCollection)
            {
                HtmlElement ret = h.GetElementByName(name);
                if (ret != null)
                    return ret;
            }
            return null;
        }
    }

    /// <summary>
    /// One name/value pair; WriteAttribute puts Value between double quotes exactly as stored.
    /// </summary>
    class Attribute
    {
        public string Name;
        public string Value;
        public string WriteAttribute()
        {
            return " " + Name + "=\"" + Value + "\"";
        }
    }

    public class HtmlElement
    {
        private List<Attribute> theAttributes = new List<Attribute>();
        private HtmlElementCollection fChildren;
        private string fTagName;
        /// <summary>
        /// Trimmed text from the start tag up to the first following '&lt;', or the whole script
        /// body.
        /// </summary>
        private string fInnerText;
        // Fozben meg valamik
        private string fOuterTextPre;
        //Hatrul meg valamik
        private string fOuterTextPost;

        /// <summary>
        /// Each element consumes its own text from the front of text. Text before '&lt;' becomes
        /// OuterTextPre, trimmed. The tag name ends at a space, '/' or '&gt;', and everything up to
        /// '&gt;' is parsed as attributes; a '/' just before '&gt;' closes the element itself.
        /// </summary>
        public HtmlElement(ref string text)
        {

            fOuterTextPre = Literal2(ref text, new char[] { '<' });
            Character(ref text, '<');
            fTagName = Literal2(ref text, new char[] { ' ', '/', '>' });
            string attributes = Literal2(ref text, new char[] { '>' });
            Attributes(attributes.TrimEnd('/').TrimEnd());
            Character(ref text, '>');
            try
            {
                // Unary tags and tags ending in "/" have no body or closing tag.
                if (!Unary && !attributes.EndsWith("/"))
                {
                    if (fTagName == "script")
                    {
                        // The script body is read up to the literal "</script>" without parsing,
                        // so any '<' inside it is kept as text.
                        fInnerText = LiteralScript(ref text, "</script>");
                        fChildren = null;
                    }
                    else
                    {
                        fInnerText = Literal2(ref text, new char[] { '<' });
                        //find the end of </TagName>
                        int i = FindClosingTag(text);
                        if (i == -1)
                        {
                            throw new ApplicationException("</" + TagName + "> is not found. \r\n");
                        }
                        // The text starts with '<'; if "</" follows at once the element has no
                        // children, otherwise everything up to the matching close tag becomes the
                        // children.
                        if (text[1] != '/')
                        {
                            fChildren = new HtmlElementCollection(text.Substring(0, i));
                        }
                        text = text.Remove(0, i);
                    }
                    // The closing tag must repeat fTagName exactly, with the same case.
                    Character(ref text, '<');
                    Character(ref text, '/');
                    Literal(ref text, fTagName);
                    Character(ref text, '>');
                }

                // Elhel valami ezen a szinten.
                if (text.Length > 0 && text.IndexOf('<') == -1)
                {
                    fOuterTextPost += text.Trim();
                    text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Each enclosing element adds its own " Tag: name", so the message shows the path
                // of the error.
                throw new ApplicationException(ex.Message + " Tag: " + TagName + "\r\n");
            }
        }

        public HtmlElementCollection Children
        {
            get
            {
                return fChildren;
            }
        }

        public HtmlElement FirstChild
        {
            get
            {
                if (fChildren == null)
                    return null;
                return fChildren[0];
            }
        }

        /// <summary>
        /// Changes the first attribute with that name (the match is case-sensitive) or appends a
        /// new one.
        /// </summary>
        public void SetAttribute(string attributeName, string value)
        {
            for (int myi = 0; myi < theAttributes.Count;myi++)
            {
                Attribute a = theAttributes[myi];
                if (a.Name == attributeName)
                {
                    a.Value = value;
                    return;
                }
            }
            {
                Attribute a = new Attribute();
                a.Name = attributeName;
                a.Value = value;
                theAttributes.Add(a);
            }
        }

        /// <summary>
        /// Returns the first attribute with that name; when none matches, it gives an empty string
        /// and false.
        /// </summary>
        public bool GetAttribute(out string attributeValue, string attributeName)
        {
            foreach (Attribute a in theAttributes)
            {
                if (a.Name == attributeName)
                {
                    attributeValue = a.Value;
                    return true;
                }
            }
            attributeValue = string.Empty;
            return false;
        }

        public string TagName
        {
            get { return fTagName; }
        }

        /// <summary>
        /// Consumes exactly one expected character, or throws when the text is empty or starts with
        /// anything else.
        /// </summary>
        private void Character(ref string text, char ch)
        {
            if (text.Length > 0 && text[0] == ch)
            {
                text = text.Remove(0, 1);
            }
            else
            {
                throw new ApplicationException(ch.ToString() + " exptected.\r\n");
            }
        }
        /// <summary>
        /// Removes lit from the front, or throws. If the text is shorter than lit, Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static public void Literal(ref string text, string lit)
        {
            if (text.Substring(0, lit.Length) == lit)
                text = text.Remove(0, lit.Length);
            else
                throw new ApplicationException("Literal: " + lit + "\r\n");
        }

        private int FindClosingTag(string text)
        {
            // Nested elements with the same tag name are counted, so the matching closing tag is found.
            string open = "<" + TagName;
            string close = "</" + TagName + ">";
            int depth = 0;
            // E.g. tag "div" and text "<div>a</div></div>": position 0 opens (depth 1), position 6
            // closes (depth 0), and position 12 is returned. An open tag counts only if a space or
            // '>' follows the name.
            for (int p = 0; p < text.Length; p++)
            {
                if (string.CompareOrdinal(text, p, close, 0, close.Length) == 0)
                {
                    if (depth == 0)
                        return p;
                    depth--;
                    p += close.Length - 1;
                }
                else if (string.CompareOrdinal(text, p, open, 0, open.Length) == 0
                    && p + open.Length < text.Length
                    && (text[p + open.Length] == ' ' || text[p + open.Length] == '>'))
                {
                    depth++;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the trimmed text before limiter and leaves the limiter at the front of the text.
        /// </summary>
        static public string LiteralScript(ref string text, string limiter)
        {
            int index = text.IndexOf(limiter);
            if (index == -1)
            {
                string errMsg = "Expected: ";
                foreach (char c in limiter)
                    errMsg += c.ToString();
                throw new ApplicationException(errMsg);
            }
            string tmp = text.Substring(0, index);
            text = text.Remove(0, index);
            return tmp.Trim();
        }

        /// <summary>
        /// Returns the trimmed text before the first limiter character and leaves that character;
        /// e.g. "  a&lt;b" with '&lt;' returns "a" and leaves "&lt;b". It throws if no limiter
        /// character is present.
        /// </summary>
        static public string Literal2(ref string text, char[] limiter)
        {
            int index = text.IndexOfAny(limiter);
            if (index == -1)
            {
                string errMsg = "Expected: ";
                foreach (char c in limiter)
                    errMsg += c.ToString();
                throw new ApplicationException(errMsg);
            }
            string tmp = text.Substring(0, index);
            text = text.Remove(0, index);
            return tmp.Trim();
        }

        /// <summary>
        /// Each attribute must be name="value"; a value can't contain '"', and an attribute without
        /// a value ends up in an exception. Spaces before a name are removed by trimming.
        /// </summary>
        private void Attributes(string text)
        {
            while (text.Length > 0)
            {
                Attribute a = new Attribute();
                try
                {
                    a.Name = Literal2(ref text, new char[] { '=' });
                    Character(ref text, '=');
                    Character(ref text, '"');
                    a.Value = Literal2(ref text, new char[] { '"' });
                    Character(ref text, '"');
                    theAttributes.Add(a);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message + " Attribute: " + a.Name + "\r\n");
                }
            }
        }
        private string WriteAttributes()
        {
            string ret = "";
            foreach (Attribute a in theAttributes)
                ret += a.WriteAttribute();
            return ret;
        }

        /// <summary>
        /// Static, so one list is shared by all elements; when it is empty, Unary falls back to br,
        /// input and img.
        /// </summary>
        static List<string> fUnaryTagList = new List<string>();

        public static List<string> UnaryTagList
        {
            set { fUnaryTagList = value; }
        }

        private bool Unary
        {
            get
            {
                if (fUnaryTagList.Count == 0)
                {
                    if( fTagName == "br" || fTagName == "input" || fTagName == "img")
                        return true;
                    return false;
                }
                else
                foreach(string ut in fUnaryTagList)
                {
                    if(fTagName == ut)
                        return true;
                }
                return false;
            }
        }

        public string InnerText
        {
            get { return fInnerText; }
        }
        public string OuterText
        {
            get { return fOuterTextPre + fOuterTextPost; }
        }

        /// <summary>
        /// Writes unary tags without a slash, each attribute as name="value", and the inner text
        /// before the children; trimmed whitespace is not restored.
        /// </summary>
        public string WriteHtmlElement()
        {
            string ret = fOuterTextPre + "<" + fTagName + WriteAttributes() + ">" + fInnerText;
            if (!Unary)
            {
                if (fChildren != null)
                    ret += fChildren.WriteHtmlElementCollection();
                ret += "</" + TagName + ">";
            }
            if (fOuterTextPost != null)
                ret += fOuterTextPost;
            return ret;
        }

        /// <summary>
        /// Adds this element first if its tag matches, then searches the children.
        /// </summary>
        public void GetAllElement(string tag, List<HtmlElement> ret)
        {
            if (fTagName == tag)
                ret.Add(this);
            if (fChildren != null)
                fChildren.GetAllElement(tag, ret);
        }

        /// <summary>
        /// Checks this element's "id" before searching its children, so the outermost match wins.
        /// </summary>
        public HtmlElement GetElementById(string id)
        {
            string attVal;
            if (GetAttribute(out attVal, "id") && attVal == id)
                return this;
            if (this.fChildren == null)
                return null;
            return fChildren.GetElementById(id);
        }

        /// <summary>
        /// Same order as GetElementById, but compares the "name" attribute.
        /// </summary>
        public HtmlElement GetElementByName(string name)
        {
            string attVal;
            if (GetAttribute(out attVal, "name") && attVal == name)
                return this;
            if (this.fChildren == null)
                return null;
            return fChildren.GetElementByName(name);
        }
    }

}
