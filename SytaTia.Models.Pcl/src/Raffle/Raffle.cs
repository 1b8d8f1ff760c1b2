/*
 * Stores a raffle in memory: the IRaffle texts, times and pictures plus its tickets and a
 * background image, on top of the members inherited from Atom. Every IRaffle property reads and
 * writes its own private field with no checks, so Start may be later than End and no text is
 * validated.
 */
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Pcl.Raffle
{
    public class Raffle : Atom, IRaffle
    {
        string description;
        string legalNotice;
        string redeemNotice;
        string backgroundImage;
        DateTime start;
        DateTime end;
        /// <summary>
        /// Tickets and pictures are not created here, so both lists stay null until assigned; the
        /// getters hand out the stored list itself, so callers changing it change the raffle.
        /// </summary>
        List<Ticket> tickets;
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

        /// <summary>
        /// Tickets are exposed on Raffle only, not through IRaffle.
        /// </summary>
        public List<Ticket> Tickets
        {
            get
            {
                return tickets;
            }
            set
            {
                tickets = value;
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

        public string BackgroundImage { get => "https://api.example/Public_Data/APP_ID/Raffle/wxwm6t/keingewinnjpg-ycxwb2.jpg"; set => backgroundImage = value; }
    }
}
