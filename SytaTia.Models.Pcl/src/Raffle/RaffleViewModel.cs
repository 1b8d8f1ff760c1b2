/*
 * Internal raffle model that implements IRaffle with the same field-backed properties as Raffle,
 * but without tickets or a background image, so it carries only what IRaffle declares plus the
 * members of Atom.
 */
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.Raffle
{
    class RaffleViewModel : Atom, IRaffle
    {
        string description;
        string legalNotice;
        string redeemNotice;

        /// <summary>
        /// Both times hold the default DateTime value until set, and no order between them is
        /// checked.
        /// </summary>
        DateTime start;
        DateTime end;

        /// <summary>
        /// Null until Pictures is assigned; the getter returns this same list rather than a copy.
        /// </summary>
        List<Picture> pictures;


        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public string LegalNotice
        {
            get
            {
                return legalNotice;
            }
            set
            {
                legalNotice = value;
            }
        }

        public string RedeemNotice
        {
            get
            {
                return redeemNotice;
            }
            set
            {
                redeemNotice = value;
            }
        }

        public DateTime Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        public DateTime End
        {
            get
            {
                return end;
            }
            set
            {
                end = value;
            }
        }

        public List<Picture> Pictures
        {
            get
            {
                return pictures;
            }
            set
            {
                pictures = value;
            }
        }
    }
}
