/*
 * Internal raffle view model on Atom implementing IRaffle. It has the same texts, period and
 * picture list as Raffle but no tickets or background image, and each property simply wraps its
 * private field.
 */
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Std.Raffle
{
    class RaffleViewModel : Atom, IRaffle
    {
        private string description;
        private string legalNotice;
        private string redeemNotice;
        private DateTime start;
        private DateTime end;
        /// <summary>
        /// Not initialized, so Pictures is null until set.
        /// </summary>
        private List<Picture> pictures;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string LegalNotice
        {
            get { return legalNotice; }
            set { legalNotice = value; }
        }

        public string RedeemNotice
        {
            get { return redeemNotice; }
            set { redeemNotice = value; }
        }

        public DateTime Start
        {
            get { return start; }
            set { start = value; }
        }

        public DateTime End
        {
            get { return end; }
            set { end = value; }
        }

        public List<Picture> Pictures
        {
            get { return pictures; }
            set { pictures = value; }
        }
    }
}
