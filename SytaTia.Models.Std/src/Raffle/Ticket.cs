/*
 * Ticket is an Atom with holder, image and status fields, each a plain wrapper over a private
 * field. TicketViewModel is its display form: the mapping constructor copies id, name, description
 * and the voided and prize flags, and builds a media URL for the image, while the empty
 * constructor leaves everything unset.
 */
using System;

namespace SytaTia.Models.Std.Raffle
{
    public class Ticket : Atom, ITicket
    {
        private string description;
        private string holderName;
        private string holderEmail;
        private string imageId;
        private bool voided;
        private bool drawn;

        private bool prize;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string HolderName
        {
            get { return holderName; }
            set { holderName = value; }
        }

        public bool Voided
        {
            get { return voided; }
            set { voided = value; }
        }

        public bool Drawn
        {
            get { return drawn; }
            set { drawn = value; }
        }

        public string ImageId
        {
            get { return imageId; }
            set { imageId = value; }
        }

        public string HolderEmail
        {
            get { return holderEmail; }
            set { holderEmail = value; }
        }

        public bool Prize
        {
            get { return prize; }
            set { prize = value; }
        }
    }

    public class TicketViewModel
    {
        public TicketViewModel()
        {

        }

        /// <summary>
        /// Id and Name come from the Atom base of Ticket. Holder name, email, image id and Drawn
        /// are not copied, and t must be non-null.
        /// </summary>
        public TicketViewModel(Ticket t, string appId, string raffleId, string imageFileName)
        {
            this.Id = t.Id;
            this.Description = t.Description;
            this.Name = t.Name;
            // appId, raffleId and imageFileName are inserted unescaped as path segments; for
            // example, a1, r9 and t.jpg make the URL end in a1/Raffle/r9/t.jpg.
            this.ImageUrl = String.Format("https://media.example/Public_Data/{0}/Raffle/{1}/{2}", appId, raffleId, imageFileName);
            this.Voided = t.Voided;
            this.Prize = t.Prize;
        }

        public string Id { get; set; }
        public string ImageUrl { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Prize { get; set; }
        public bool Voided { get; set; }
    }

}
