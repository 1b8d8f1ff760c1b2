/*
 * Internal contract for a raffle's texts, start and end times and pictures, implemented by Raffle
 * and RaffleViewModel.
 */
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.Raffle
{
    interface IRaffle
    {
        string Description { get; set; }

        DateTime End { get; set; }

        string LegalNotice { get; set; }

        List<Picture> Pictures { get; set; }

        string RedeemNotice { get; set; }

        DateTime Start { get; set; }
    }
}
