/*
 * Wraps a dynamic layout object together with its bounds, spread id and layout hints read from
 * XML. The constructor takes Id from the object and finds the XML element whose id or groupId
 * equals it. It sets alignment from that element, or, for ungrouped textFrame and bloc elements,
 * from the parent or from the element named by attachToImage or attachToTable. It then records
 * baseline, attachment and container ids, and Update copies VisibleBounds and the grandparent's Id
 * from the object. InddItemComparer orders items by Top, then Bottom.
 */
namespace ObleRel.Client
{
    using System;
    using System.Xml;

    public class InddItem
    {
        private double _top;
        private double _left;
        private double _bottom;

        private double _right;

        public InddItem(dynamic item, XmlNode xmlNode)
        {
            ItemPtr = item;
            Id = ItemPtr.Id;
            AttachToImage = 0;
            ContainerId = 0;
            if (xmlNode != null)
            {
                // The union matches either attribute, and SelectSingleNode returns the first match
                // in document order.
                var itemNode = xmlNode.SelectSingleNode(string.Format("//*[@id='{0}'] | //*[@groupId='{0}']", Id));
                if (itemNode != null)
                {
                    Node = itemNode;
                    VerticalAlignment = XML.GetVerticalAlignment(itemNode, "verticalAlignment");
                    HorizontalAlignment = XML.GetHorizontalAlignment(itemNode, "horizontalAlignment");
                    // Grouped elements keep the alignment read from themselves; only elements
                    // matched by id may take it from a parent or an attached element.
                    if (!XML.HasAttribute("groupId", itemNode))
	                {
                        // If item is child of a table then we should check for alignment on the Table rather than the column

                        var attachToImage = 0;

                        if (itemNode.Name == "textFrame")
                        {
                            // For a textframe get parent node and check for attachToImage then attachToTable

                            attachToImage = XML.GetAttributeToInt("attachToImage", itemNode.ParentNode, XML.GetAttributeToInt("attachToTable", itemNode.ParentNode, 0));

                            if (attachToImage != 0)
                            {
                                // A path starting with // searches the whole document from its
                                // root, not just the nodes below itemNode.
                                XmlNode attachedNode = itemNode.SelectSingleNode(string.Format("//*[@id='{0}']", attachToImage));
                                VerticalAlignment = XML.GetVerticalAlignment(attachedNode, "verticalAlignment");
                                HorizontalAlignment = XML.GetHorizontalAlignment(attachedNode, "horizontalAlignment");
                            }
                            else
                            {
                                VerticalAlignment = XML.GetVerticalAlignment(itemNode.ParentNode, "verticalAlignment");
                                HorizontalAlignment = XML.GetHorizontalAlignment(itemNode.ParentNode, "horizontalAlignment");
                            }
                        }
                        else if(itemNode.Name == "bloc")
                        {
                            // For a bloc check attachToImage then attachToTable

                            attachToImage = XML.GetAttributeToInt("attachToImage", itemNode, XML.GetAttributeToInt("attachToTable", itemNode, 0));

                            if (attachToImage != 0)
                            {
                                XmlNode attachedNode = itemNode.SelectSingleNode(string.Format("//*[@id='{0}']", attachToImage));
                                VerticalAlignment = XML.GetVerticalAlignment(attachedNode, "verticalAlignment");
                                HorizontalAlignment = XML.GetHorizontalAlignment(attachedNode, "horizontalAlignment");
                            }
                        }
	                }

                    // This is read before itemNode is reassigned below, so the baseline always
                    // comes from the matched element itself.
                    BaseLineTop = XML.GetAttributeToDoubleNullable("originalBaseLineTop", itemNode);

                    if (itemNode.Name == "textFrame")
                    {
                        // A textFrame takes its attachment and container ids from its parent
                        // element.
                        itemNode = itemNode.ParentNode;
                    }

                    AttachToImage = XML.GetAttributeToInt("attachToImage", itemNode, 0);
                    if (!AttachToImage.Equals(0))
                    {
                        // When an attached element is named, the container id is read from that
                        // element instead.
                        itemNode = itemNode.SelectSingleNode(string.Format("//*[@id='{0}']", AttachToImage));
                    }

                    ContainerId = XML.GetAttributeToInt("containerId", itemNode, 0);
                }
            }
            // This runs even when there is no XML or no matching element, so bounds and SpreadId
            // always come from ItemPtr.
            Update();
        }

        ~InddItem()
        {
            ItemPtr = null;
            Node = null;
        }

        public int Id { get; private set; }
        public dynamic ItemPtr { get; private set; }
        public double Top { get { return _top; } set { _top = value; } }
        public double Left { get { return _left; } set { _left = value; } }
        public double Bottom { get { return _bottom; } set { _bottom = value; } }
        public double Right { get { return _right; } set { _right = value; } }
        /// <summary>
        /// The order is top, left, bottom, right. The setter needs at least four entries and
        /// converts each one with -1 as the default value.
        /// </summary>
        public object[] VisibleBounds
        {
            get { return new object[] { _top, _left, _bottom, _right }; }
            set
            {
                _top = StringExtension.ToDouble(value[0], -1);
                _left = StringExtension.ToDouble(value[1], -1);
                _bottom = StringExtension.ToDouble(value[2], -1);
                _right = StringExtension.ToDouble(value[3], -1);
            }
        }
        public XML.VerticalAlignment VerticalAlignment { get; private set; }
        public XML.HorizontalAlignment HorizontalAlignment { get; private set; }
        public int AttachToImage { get; private set; }
        public int ContainerId { get; private set; }
        public int SpreadId { get; private set; }
        public XmlNode Node { get; private set; }
        public double? BaseLineTop { get; set; }

        public void Update()
        {
            VisibleBounds = ItemPtr.VisibleBounds;
            // The Id is read two Parent steps up from the item and stored as SpreadId.
            SpreadId = ItemPtr.Parent.Parent.Id;
        }

        /// <summary>
        /// Orders by Top, then by Bottom; Left and Right are ignored. For example, Tops of 10 and
        /// 10 with Bottoms of 20 and 30 give -1, so x sorts first.
        /// </summary>
        public class InddItemComparer : System.Collections.Generic.IComparer<InddItem>
        {
            public int Compare(InddItem x, InddItem y)
            {
                if (x.Top > y.Top)
                {
                    return 1;
                }
                if (x.Top < y.Top)
                {
                    return -1;
                }
                if (x.Bottom > y.Bottom)
                {
                    return 1;
                }
                if (x.Bottom < y.Bottom)
                {
                    return -1;
                }
                return 0;
            }
        }
    }
}
