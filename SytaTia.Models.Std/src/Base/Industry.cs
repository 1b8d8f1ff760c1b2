/*
 * Holds one primary NACE code and a list of additional ones.
 */
using System.Collections.Generic;

namespace SytaTia.Models.Std.Base
{
    public class Industry
    {
        public string NaceCode { get; set; }
        public List<string> AdditionalNaceCodes { get; set; }
    }
}
