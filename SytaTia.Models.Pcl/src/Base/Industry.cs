/*
 * Holds a main NACE code and a list of further NACE codes.
 */
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.Base
{
    public class Industry
    {
        public string NaceCode { get; set; }
        public List<string> AdditionalNaceCodes { get; set; }
    }
}
