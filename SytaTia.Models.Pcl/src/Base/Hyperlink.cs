/*
 * Pairs a link title and target Uri with the kind of link.
 */
using System;
using SytaTia.Models.Pcl.Types;

namespace SytaTia.Models.Pcl.Base
{
    public class Hyperlink
    {
        public string Title { get; set; }
        public Uri Href { get; set; }
        public HyperlinkType Type { get; set; }
    }
}
