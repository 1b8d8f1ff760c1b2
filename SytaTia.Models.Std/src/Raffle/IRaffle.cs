/*
 * Internal contract for raffle data: texts, a start and end time, and a list of pictures.
 */
using SytaTia.Models.Std;
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Std.Raffle
{
    interface IRaffle
    {
        String Description { get; set; }
        DateTime End { get; set; }
        String LegalNotice { get; set; }
        List<Picture> Pictures { get; set; }
        String RedeemNotice { get; set; }
        DateTime Start { get; set; }
    }
}
