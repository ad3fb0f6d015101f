/*
 * Reads and writes named fields in fixed-width text records ("data cards"). A concrete subclass
 * loads an embedded XML layout from inside the base constructor, and fillLayoutTable turns it into
 * a table of 1-based field spans and sets the card width to the largest end position. The base
 * constructor then starts the held card as that many spaces. Fields can be read or written on the
 * held card or on a string passed in, and writes right-align the value with spaces inside the
 * field's span.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CStageTestingFramework
{
    namespace csDllUtilities
    {
        /// <summary>
        /// Holds five values given at construction and returns them unchanged; nothing in this file
        /// reads it.
        /// </summary>
        public class csSchema
        {
            private bool gbDiscriminatorNeeded;
            private string gsName;
            private string gsSite;
            private string gsHist;
            private string gsDiscrimnator;
            
            public csSchema(string sName, string sSite, string sHist, string sSSF25, [MarshalAs(UnmanagedType.U1)] bool bDiscriminatorNeeded)
            {
                gsName = sName;
                gsSite = sSite;
                gsHist = sHist;
                // The constructor argument sSSF25 is what GetDiscriminator returns.
                gsDiscrimnator = sSSF25;
                gbDiscriminatorNeeded = bDiscriminatorNeeded;
            }
    
            public string GetName()
            {
                return gsName;
            }

            public string GetSite()
            {
                return gsSite;
            }

            public string GetHist()
            {
                return gsHist;
            }

            public string GetDiscriminator()
            {
                return gsDiscrimnator;
            }

            /// <summary>
            /// Marshals the bool as a single byte for unmanaged callers, matching the constructor's
            /// bool parameter.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public bool IsDiscriminatorNeeded()
            {
                return gbDiscriminatorNeeded;
            }
        }
        
        /// <summary>
        /// One field of the layout; positions are 1-based and inclusive, so start 5 and end 8 cover
        /// four characters.
        /// </summary>
        class csDataCardPropertyDto
        {
            private int iStartPos;
            private int iEndPos;
            private int iLength;
            private string sId;
            private string sNaaccrId;
            
            public csDataCardPropertyDto()
            {
            }
            public void SetStartPos(int pos)
            {
                iStartPos = pos;
            }

            public void SetEndPos(int pos)
            {
                iEndPos = pos;
            }

            public void SetLength(int length)
            {
                iLength = length;
            }

            public void SetId(string id)
            {
                sId = id;
            }

            public void SetNaaccrId(string id)
            {
                sNaaccrId = id;
            }

            public int GetStartPos()
            {
                return iStartPos;
            }

            public int GetEndPos()
            {
                return iEndPos;
            }

            public int GetLength()
            {
                return iLength;
            }

            public string GetId()
            {
                return sId;
            }

            public string GetNaaccrId()
            {
                return sNaaccrId;
            }
        }
    
        public abstract class csManagedDataCard
        {
            /// <summary>
            /// Maps both the id and, where present, the naaccr-id of each field to the same
            /// property object, so either key finds the field.
            /// </summary>
            private Hashtable gTableLayout;
            private uint lError;
            /// <summary>
            /// Grows to the largest end position seen in the layout and sets the width of the
            /// initial blank card.
            /// </summary>
            private int iDataCardLength;
            protected string gsDataCardString;
           
            /// <summary>
            /// readXmlDoc is virtual and runs here, before the subclass constructor body, so the
            /// layout table and width exist before the blank card is built.
            /// </summary>
            public csManagedDataCard()
            {
                readXmlDoc();
                gsDataCardString = createBlankString(iDataCardLength);
            }

            /// <summary>
            /// propId must be in the layout, because Hashtable returns null for an unknown key and
            /// the cast result is then dereferenced.
            /// </summary>
            public int GetPropertyStartPosition(string propId)
            {
                return ((csDataCardPropertyDto)gTableLayout[propId]).GetStartPos();
            }
    
            public int GetPropertyEndPosition(string propId)
            {
                return ((csDataCardPropertyDto)gTableLayout[propId]).GetEndPos();
            }

            public int GetPropertyLength(string propId)
            {
                return ((csDataCardPropertyDto)gTableLayout[propId]).GetLength();
            }
    
            /// <summary>
            /// Keeps the given string as the held card with no length check and returns true; a
            /// null card makes later reads return blanks and later writes do nothing.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public bool LoadADataCard(string sDataCard)
            {
                gsDataCardString = sDataCard;
                return true;
            }
    
            /// <summary>
            /// Reads a field from the passed card rather than the held one; an unknown id gives
            /// null.
            /// </summary>
            public string GetValueOfProperty(string propId, string sDataCard)
            {
                csDataCardPropertyDto property = (csDataCardPropertyDto)gTableLayout[propId];
                string result;
                if (property != null)
                {
                    int length, start;
                    int end = property.GetEndPos();
                    start = property.GetStartPos();
                    length = property.GetLength();
                    // Treats a null card as blank and returns spaces of the field's length.
                    if (sDataCard == null)
                    {
                        result = createBlankString(length);
                    }
                    else if (sDataCard.Length >= end)
                    {
                        // Converts the 1-based start to a zero-based index: start 5, length 4
                        // takes indexes 4 to 7. The card must reach the field's end, otherwise the
                        // result is null.
                        result = sDataCard.Substring(start - 1, length);
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
    
            /// <summary>
            /// Same lookup as the overload above, but against the card held by this instance.
            /// </summary>
            public string GetValueOfProperty(string propId)
            {
                csDataCardPropertyDto property = (csDataCardPropertyDto)gTableLayout[propId];
                string result;
                if (property != null)
                {
                    int length, start;
                    int end = property.GetEndPos();
                    start = property.GetStartPos();
                    length = property.GetLength();
                    if (gsDataCardString == null)
                    {
                        result = createBlankString(length);
                    }
                    else if (gsDataCardString.Length >= end)
                    {
                        result = gsDataCardString.Substring(start - 1, length);
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
    
            /// <summary>
            /// Rewrites a field in the caller's string through ref. It leaves the string unchanged
            /// if it is null, the id is unknown or the string is shorter than the field's end.
            /// </summary>
            public void SetValueOfProperty(string propId, ref string sDataCard, string value)
            {
                csDataCardPropertyDto property = null;
                if (sDataCard != null)
                {
                    property = (csDataCardPropertyDto)gTableLayout[propId];
                    if (property != null)
                    {
                        int start, length;
                        int end = property.GetEndPos();
                        start = property.GetStartPos();
                        // Derives the width from the span instead of the length attribute: start 5
                        // and end 8 give 8 - 4 = 4.
                        length = end - (start - 1);
                        if (sDataCard.Length >= end)
                        {
                            sDataCard = sDataCard.Remove(start - 1, length);
                            // Right-aligns the value with leading spaces, so "12" in a 4-wide
                            // field becomes "  12".
                            value = value.PadLeft(length);
                            sDataCard = sDataCard.Insert(start - 1, value);
                        }
                    }
                }
            }
    
            /// <summary>
            /// Writes into the held card and takes the width from the length attribute rather than
            /// from start and end. It does nothing when the held card is null, the id is unknown or
            /// the card is shorter than the field's end.
            /// </summary>
            public void SetValueOfProperty(string propId, string value)
            {
                csDataCardPropertyDto property = null;
                if (gsDataCardString != null)
                {
                    property = (csDataCardPropertyDto)gTableLayout[propId];
                    if (property != null)
                    {
                        int length, start;
                        int end = property.GetEndPos();
                        start = property.GetStartPos();
                        length = property.GetLength();
                        if (gsDataCardString.Length >= end)
                        {
                            // Removing the span first and then inserting at the same index keeps
                            // later fields at their positions when the padded value has the
                            // field's width.
                            gsDataCardString = gsDataCardString.Remove(start - 1, length);
                            value = value.PadLeft(length);
                            gsDataCardString = gsDataCardString.Insert(start - 1, value);
                        }
                    }
                }
            }
    
            public string GetDataCard()
            {
                return gsDataCardString;
            }
            
            public uint GetError()
            {
                return lError;
            }

            public void SetError(uint error)
            {
                lError = error;
            }
            
            /// <summary>
            /// Builds a run of spaces; a length of zero or less gives an empty string.
            /// </summary>
            private string createBlankString(int iLength)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                int count = 0;
                while (count < iLength)
                {
                    builder.Append(" ");
                    count += 1;
                }
                return builder.ToString();
            }
    
            /// <summary>
            /// Subclasses override this to load their layout and call fillLayoutTable.
            /// </summary>
            protected virtual void readXmlDoc()
            {
            }

            /// <summary>
            /// Expects elements named layouts whose children each hold field elements with the
            /// attributes id, start, end, length and naaccr-id.
            /// </summary>
            protected void fillLayoutTable(System.Xml.XmlDocument xmlDoc)
            {
                // Each call starts a new table, but iDataCardLength is not reset, so the width can
                // only grow.
                gTableLayout = new Hashtable();
                System.Xml.XmlNodeList layoutsList = xmlDoc.GetElementsByTagName("layouts");
                try
                {
                    foreach (System.Xml.XmlNode layoutsNode in layoutsList)
                    {
                        foreach (System.Xml.XmlNode layoutNode in layoutsNode.ChildNodes)
                        {
                            foreach (System.Xml.XmlNode fieldNode in layoutNode.ChildNodes)
                            {
                                // A missing attribute, a non-numeric position or a node without
                                // attributes throws here or below and ends the whole load through
                                // the catch.
                                string id = fieldNode.Attributes.GetNamedItem("id").Value;
                                csDataCardPropertyDto property = new csDataCardPropertyDto();
                                property.SetId(id);
                                property.SetStartPos(Convert.ToInt32(fieldNode.Attributes.GetNamedItem("start").Value));
                                property.SetEndPos(Convert.ToInt32(fieldNode.Attributes.GetNamedItem("end").Value));
                                property.SetLength(Convert.ToInt32(fieldNode.Attributes.GetNamedItem("length").Value));
                                property.SetNaaccrId(fieldNode.Attributes.GetNamedItem("naaccr-id").Value);
                                // Hashtable.Add throws on a repeated key, so a duplicate id or
                                // naaccr-id stops loading, and only the fields added before it
                                // stay in the table.
                                gTableLayout.Add(id, property);
                                // Adds the naaccr-id as a second key only when it is non-empty and
                                // differs from id, because the same key added twice would throw.
                                if (id != property.GetNaaccrId() && property.GetNaaccrId().Length > 0)
                                {
                                    gTableLayout.Add(property.GetNaaccrId(), property);
                                }
                                int maxLength;
                                // Keeps the running maximum of end positions; ends of 10, 40 and
                                // 25 leave the width at 40.
                                if (iDataCardLength < property.GetEndPos())
                                {
                                    maxLength = property.GetEndPos();
                                }
                                else
                                {
                                    maxLength = iDataCardLength;
                                }
                                iDataCardLength = maxLength;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only prints the error, so construction goes on with a partial table and
                    // width.
                    Console.WriteLine(ex.Message);
                }
            }
        }
        
        public class csManagedDataCardV2 : csManagedDataCard
        {
            public csManagedDataCardV2()
            {
            }

            /// <summary>
            /// Loads the v2 layout from a resource embedded in this assembly. The name must match
            /// the manifest resource name exactly, because GetManifestResourceStream returns null
            /// for any other name.
            /// </summary>
            protected override void readXmlDoc()
            {
                System.Xml.XmlDocument document;
                System.IO.Stream stream;
                string resourceName = null;
                System.Reflection.Assembly assembly = null;
                resourceName = "datacard_v2_layout.xml";
                assembly = System.Reflection.Assembly.GetExecutingAssembly();
                stream = assembly.GetManifestResourceStream(resourceName);
                if (stream == null)
                {
                    // This is thrown from inside the base constructor, so creating the object
                    // fails.
                    throw new System.IO.FileNotFoundException("Cannot find mappings file.", resourceName);
                }
                document = new System.Xml.XmlDocument();
                // Disposes the stream once the document is loaded, because the XmlDocument holds
                // no reference to it afterwards.
                using (stream) document.Load(stream);
                fillLayoutTable(document);
            }
        }
        
        public class csManagedDataCardV1 : csManagedDataCard
        {
            public csManagedDataCardV1()
            {
            }

            /// <summary>
            /// Identical to the v2 loader except for the resource name, so the two card versions
            /// differ only in their layout files.
            /// </summary>
            protected override void readXmlDoc()
            {
                System.Xml.XmlDocument document;
                System.IO.Stream stream;
                string resourceName = null;
                System.Reflection.Assembly assembly = null;
                resourceName = "datacard_v1_layout.xml";
                assembly = System.Reflection.Assembly.GetExecutingAssembly();
                stream = assembly.GetManifestResourceStream(resourceName);
                if (stream == null)
                {
                    throw new System.IO.FileNotFoundException("Cannot find mappings file.", resourceName);
                }
                document = new System.Xml.XmlDocument();
                using (stream) document.Load(stream);
                fillLayoutTable(document);
            }
        }
    }
}
