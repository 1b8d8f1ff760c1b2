/*
 * Titled link holding a Uri target and a HyperlinkType that classifies it.
 */
using System;
using SytaTia.Models.Std.Types;

namespace SytaTia.Models.Std.Base
{
    public class Hyperlink
    {
        public String Title { get; set; }
        public Uri Href { get; set; }
        public HyperlinkType Type { get; set; }
    }
}
