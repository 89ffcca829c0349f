/*
 * Holds descriptive attributes of a placed item: page, object, article, linked photo and table,
 * attachment, source, neighbouring text frames, lock and fixed flags, and a numeric id. Each
 * property is written as an XML attribute by XmlSerializer and as a data-contract member by
 * DataContractSerializer. MergeInformation overlays another instance onto this one. It copies only
 * values that count as set, so a merge can add or replace data but never clear it.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ObleRel.Server
{
    [DataContract]
    public class EmbededInformation
    {
        #region public properties

        [XmlAttribute("pageId")]
        [DataMember]
        public string PageId { get; set; }

        [XmlAttribute("pageName")]
        [DataMember]
        public string PageName { get; set; }

        [XmlAttribute("objectName")]
        [DataMember]
        public string ObjectName { get; set; }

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

        [XmlAttribute("locked")]
        [DataMember]
        public bool Locked { get; set; }

        [XmlAttribute("fixed")]
        [DataMember]
        public bool Fixed { get; set; }

        [XmlAttribute("inddId")]
        [DataMember]
        public int InddId { get; set; }

        #endregion

        #region public method

        /// <summary>
        /// Copies a field from ei only when it is set there: strings that are neither null nor
        /// empty, ints above zero and bools that are true. A merge therefore never blanks a string,
        /// zeroes an id or turns a flag off. A null ei leaves this instance unchanged.
        /// </summary>
        public void MergeInformation(EmbededInformation ei)
        {
            if (ei == null)
                return;

            if (!string.IsNullOrEmpty(ei.PageId))
                PageId = ei.PageId;

            if (!string.IsNullOrEmpty(ei.PageName))
                PageName = ei.PageName;

            if (!string.IsNullOrEmpty(ei.ObjectName))
                ObjectName = ei.ObjectName;

            // Zero and negative ids count as unset. For example, this.ObjectId = 5 merged with
            // ei.ObjectId = 0 keeps 5, while ei.ObjectId = 9 gives 9.
            if (ei.ObjectId > 0)
                ObjectId = ei.ObjectId;

            if (!string.IsNullOrEmpty(ei.ArticleKind))
                ArticleKind = ei.ArticleKind;

            if (!string.IsNullOrEmpty(ei.ArticleId))
                ArticleId = ei.ArticleId;

            if (ei.MelodyPhotoId > 0)
                MelodyPhotoId = ei.MelodyPhotoId;

            if (!string.IsNullOrEmpty(ei.MelodyPhotoReference))
                MelodyPhotoReference = ei.MelodyPhotoReference;

            if (ei.MelodyTableId > 0)
                MelodyTableId = ei.MelodyTableId;

            if (!string.IsNullOrEmpty(ei.BlocKind))
                BlocKind = ei.BlocKind;

            if (!string.IsNullOrEmpty(ei.AttachToImage))
                AttachToImage = ei.AttachToImage;

            if (!string.IsNullOrEmpty(ei.AttachToTable))
                AttachToTable = ei.AttachToTable;

            if (!string.IsNullOrEmpty(ei.Source))
                Source = ei.Source;

            if (!string.IsNullOrEmpty(ei.PreviousTextFrame))
                PreviousTextFrame = ei.PreviousTextFrame;

            if (!string.IsNullOrEmpty(ei.NextTextFrame))
                NextTextFrame = ei.NextTextFrame;

            // Only true is copied. If this.Locked is true and ei.Locked is false, the result stays
            // true, so no merge can unlock.
            if (ei.Locked)
                Locked = ei.Locked;

            if (ei.Fixed)
                Fixed = ei.Fixed;

            if (ei.InddId > 0)
                InddId = ei.InddId;
        }

        #endregion
    }
}
