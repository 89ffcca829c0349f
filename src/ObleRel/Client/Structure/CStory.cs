/*
 * Wraps an InDesign story with its XML element and counts the tag boundaries that lie before a
 * character position in that story. UpdateStoryTagPosition walks the story's XML tree recursively,
 * recording a start and an end boundary for each non-TABLE element, then sorts them. GetIndex only
 * reads that sorted list, so UpdateStoryTagPosition must run before it. GetIndexOld reaches its
 * count by querying InDesign directly, scanning for U+FEFF markers and using GetNbCharacter to
 * measure the element that follows a marker.
 */
namespace ObleRel.Client.Structure
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public class CStory
    {
        /// <summary>
        /// Sorted boxed ints, two per recorded element; null until UpdateStoryTagPosition builds
        /// it.
        /// </summary>
        private ArrayList _tagPosition;


        public int Id { get; set; }

        public InDesign.XMLElement XmlElement { get; set; }

        public InDesign.Story Story { get; set; }

        public CStory()
        {
            Id = 0;
            XmlElement = null;
            Story = null;
        }

        ~CStory()
        {   
            XmlElement = null;
            Story = null;
            if (_tagPosition != null)
            {
                _tagPosition.Clear();
                _tagPosition = null;
            }
        }

        public void UpdateStoryTagPosition()
        {
            _tagPosition = null;
            _tagPosition = new ArrayList();
            SetTagPosition(Story.AssociatedXMLElement.XMLItems);
            _tagPosition.Sort();
        }

        private void SetTagPosition(dynamic xmlItems)
        {
            int count = xmlItems.Count;
            // InDesign collections are 1-based, so i runs from 1 to Count.
            for (var i = 1; i <= count; i++)
            {
                var item = xmlItems[i];
                // A TABLE element and all of its descendants are skipped.
                if (!item.MarkupTag.Name.Equals("TABLE"))
                {
                    int nbCharacters = item.XMLContent.Index;
                    // Example: an element at Index 5 spanning 3 characters adds 4 and 8. At Index
                    // 0 or 1 nothing is added, but its children are still visited.
                    if (nbCharacters > 1)
                    {
                        _tagPosition.Add(nbCharacters - 1);
                        _tagPosition.Add(item.XMLContent.Characters.Count + nbCharacters);
                    }
                    SetTagPosition(item.XmlItems);
                }
            }
        }

        public int GetIndex(int pos)
        {
            var previous = -1;
            var i = 0;
            // Repeats until stable, because boundaries before pos push the position forward past
            // further boundaries. Example with list [2,6] and pos 5: the first pass counts 1, the
            // next checks up to 6 and counts 2, and the next checks up to 7 and counts 2 again, so
            // it returns 2.
            while (i != previous)
            {
                previous = i;
                i = 0;
                foreach (int position in _tagPosition)
                {
                    if (position > pos+previous)
                    {
                        break;
                    }
                    i++;
                }
            }
            return i;
        }

        public int GetIndexOld(int pos)
        {
            var previous = -1;
            var i = 0;
            while (i != previous)
            {
                previous = i;
                // Each pass re-reads the text from the first character to pos+i.
                InDesign.Text text = Story.Texts.ItemByRange(Story.Characters[1], Story.Characters[pos + i])[1];
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(text.Contents, @"[\uFEFF]");
                i = 0;

                List<int> tablesPos = new List<int>();
                int matchCount = matches.Count;
                for (int j = 0; j < matchCount; j++)
                {
                    // The +1 turns the 0-based regex index into InDesign's 1-based character
                    // index.
                    int matchIndex = matches[j].Captures[0].Index + 1;
                    InDesign.Objects associatedXMLElements = text.Characters[matchIndex].AssociatedXMLElements;
                    if (associatedXMLElements.Count > 0)
                    {
                        // A marker whose element has children opens a span, and its closing
                        // position is remembered. A marker without children counts only at a
                        // remembered position.
                        if (associatedXMLElements[1].XMLItems.Count > 0)
                        {
                            int nb = GetNbCharacter(associatedXMLElements[1].XMLItems, matchIndex);
                            if (nb != 0)
                            {
                                tablesPos.Add(nb + matchIndex + 1);
                                i++;
                            }
                        }
                        else if (tablesPos.Contains(matchIndex))
                        {
                            tablesPos.Remove(matchIndex);
                            i++;
                        }
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Searches depth-first and returns the character count of the first item whose content
        /// starts at indexChar+1, or 0 if none does.
        /// </summary>
        private int GetNbCharacter(dynamic item, int indexChar)
        {
            int count = item.Count;
            int i = 0;
            for (int j = 1; j <= count; j++)
            {
                dynamic xmlItem = item[j];
                if (xmlItem.XMLContent.Index == (indexChar + 1))
                {
                    i = xmlItem.Characters.Count;
                    break;
                }
                i = GetNbCharacter(xmlItem.XmlItems, indexChar);
                if (i != 0)
                {
                    break;
                }
            }
            return i;
        }
    }
}
