/*
 * Holds metadata for one page object and reads and writes it as XML attributes or as a data
 * contract. MergeInformation overlays a second instance onto this one field by field, so values
 * from several sources can be combined into one record. Each field is checked on its own, so the
 * order of the checks does not change the result.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace ObleRel.Client
{
    /// <summary>
    /// Page-object metadata serialized both as XML attributes and as a data contract. The attribute
    /// strings are the XML names, so changing one changes the format read and written.
    /// </summary>
    [DataContract]
    public class EmbededInformation
    {
        /// <summary>
        /// DataMember has no Name here, so the data-contract name is the property name ("PageId"),
        /// while the XML name is "pageId". The two formats therefore use different casing.
        /// </summary>
        [XmlAttribute("pageId")]
        [DataMember]
        public string PageId { get; set; }

        [XmlAttribute("pageName")]
        [DataMember]
        public string PageName { get; set; }

        [XmlAttribute("objectName")]
        [DataMember]
        public string ObjectName { get; set; }

        /// <summary>
        /// XmlSerializer reads this attribute as an int, so a missing attribute leaves it at 0.
        /// That is why the merge treats 0 as unset.
        /// </summary>
        [XmlAttribute("objectId")]
        [DataMember]
        public int ObjectId { get; set; }

        [XmlAttribute("articleKind")]
        [DataMember]
        public string ArticleKind { get; set; }

        [XmlAttribute("articleId")]
        [DataMember]
        public string ArticleId { get; set; }

        [XmlAttribute("melodyPhotoId")]
        [DataMember]
        public int MelodyPhotoId { get; set; }

        [XmlAttribute("melodyPhotoReference")]
        [DataMember]
        public string MelodyPhotoReference { get; set; }

        [XmlAttribute("melodyTableId")]
        [DataMember]
        public int MelodyTableId { get; set; }

        [XmlAttribute("blocKind")]
        [DataMember]
        public string BlocKind { get; set; }

        [XmlAttribute("attachToImage")]
        [DataMember]
        public string AttachToImage { get; set; }

        [XmlAttribute("attachToTable")]
        [DataMember]
        public string AttachToTable { get; set; }

        [XmlAttribute("source")]
        [DataMember]
        public string Source { get; set; }

        [XmlAttribute("previousTextFrame")]
        [DataMember]
        public string PreviousTextFrame { get; set; }

        [XmlAttribute("nextTextFrame")]
        [DataMember]
        public string NextTextFrame { get; set; }

        /// <summary>
        /// Booleans follow xsd:boolean in XML, so "true", "false", "1" and "0" are read. A missing
        /// attribute leaves the value false.
        /// </summary>
        [XmlAttribute("locked")]
        [DataMember]
        public bool Locked { get; set; }

        [XmlAttribute("fixed")]
        [DataMember]
        public bool Fixed { get; set; }

        [XmlAttribute("inddId")]
        [DataMember]
        public int InddId { get; set; }

        /// <summary>
        /// Copies only the fields that carry a value in ei. Null or empty strings, ids of zero or
        /// less and false flags leave this object's value unchanged, so a merge can set Locked or
        /// Fixed but never clear them. A null argument changes nothing.
        /// </summary>
        public void MergeInformation(EmbededInformation ei)
        {
            if(ei == null)
            {
                return;
            }

            // Empty counts the same as null, so a merge can never blank a field. For example, if
            // this.PageId is "P1" and ei.PageId is "", PageId stays "P1".
            if(!string.IsNullOrEmpty(ei.PageId))
            {
                this.PageId = ei.PageId;
            }
            if(!string.IsNullOrEmpty(ei.PageName))
            {
                this.PageName = ei.PageName;
            }
            if(!string.IsNullOrEmpty(ei.ObjectName))
            {
                this.ObjectName = ei.ObjectName;
            }
            // Zero is the int default when the attribute is absent, so it counts as unset here.
            if(ei.ObjectId > 0)
            {
                this.ObjectId = ei.ObjectId;
            }
            if(!string.IsNullOrEmpty(ei.ArticleKind))
            {
                this.ArticleKind = ei.ArticleKind;
            }
            if(!string.IsNullOrEmpty(ei.ArticleId))
            {
                this.ArticleId = ei.ArticleId;
            }
            // Negative ids are skipped as well. For example, an ei.MelodyPhotoId of -1 leaves the
            // current value as it is.
            if(ei.MelodyPhotoId > 0)
            {
                this.MelodyPhotoId = ei.MelodyPhotoId;
            }
            if(!string.IsNullOrEmpty(ei.MelodyPhotoReference))
            {
                this.MelodyPhotoReference = ei.MelodyPhotoReference;
            }
            if(ei.MelodyTableId > 0)
            {
                this.MelodyTableId = ei.MelodyTableId;
            }
            if(!string.IsNullOrEmpty(ei.BlocKind))
            {
                this.BlocKind = ei.BlocKind;
            }
            if(!string.IsNullOrEmpty(ei.AttachToImage))
            {
                this.AttachToImage = ei.AttachToImage;
            }
            if(!string.IsNullOrEmpty(ei.AttachToTable))
            {
                this.AttachToTable = ei.AttachToTable;
            }
            if(!string.IsNullOrEmpty(ei.Source))
            {
                this.Source = ei.Source;
            }
            if(!string.IsNullOrEmpty(ei.PreviousTextFrame))
            {
                this.PreviousTextFrame = ei.PreviousTextFrame;
            }
            if(!string.IsNullOrEmpty(ei.NextTextFrame))
            {
                this.NextTextFrame = ei.NextTextFrame;
            }
            // Comparing with true is the same as testing ei.Locked directly. If this.Locked is
            // true and ei.Locked is false, it stays true, so unlocking needs a direct assignment.
            if (ei.Locked == true)
            {
                this.Locked = ei.Locked;
            }
            if (ei.Fixed == true)
            {
                this.Fixed = ei.Fixed;
            }
            // InddId follows the same rule as the other ids: only a positive value replaces the
            // current one.
            if(ei.InddId > 0)
            {
                this.InddId = ei.InddId;
            }
        }
    }
}
