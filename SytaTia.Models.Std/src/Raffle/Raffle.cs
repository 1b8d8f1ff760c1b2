/*
 * Raffle entity built on Atom and implementing IRaffle. It adds a ticket list and a background
 * image to the raffle texts, period and pictures, and each property is a plain wrapper over its
 * private field.
 */
using System;
using System.Collections.Generic;

namespace SytaTia.Models.Std.Raffle
{
    public class Raffle : Atom, IRaffle
    {
        private string description;
        private string legalNotice;
        private string redeemNotice;
        private string backgroundImage;
        private DateTime start;
        private DateTime end;
        /// <summary>
        /// No constructor creates the lists, so Tickets and Pictures stay null until a caller
        /// assigns them.
        /// </summary>
        private List<Ticket> tickets;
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

        /// <summary>
        /// Start and End are not checked against each other, so nothing here prevents End from
        /// lying before Start.
        /// </summary>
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

        public List<Ticket> Tickets
        {
            get { return tickets; }
            set { tickets = value; }
        }

        public List<Picture> Pictures
        {
            get { return pictures; }
            set { pictures = value; }
        }
        public string BackgroundImage
        {
            get { return "https://media.example/Public_Data/app-id/Raffle/wxwm6t/keingewinnjpg-ycxwb2.jpg"; }
            set { backgroundImage = value; }
        }
    }
}
