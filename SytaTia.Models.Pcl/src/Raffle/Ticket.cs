/*
 * Stores one raffle ticket with its text, the holder's name and email, an image id and three
 * flags, on top of the members of Atom. Each property passes straight through to a private field,
 * and the class enforces no link between Voided, Drawn and Prize, so a ticket can be both voided
 * and a prize.
 */
namespace SytaTia.Models.Pcl.Raffle
{
    public class Ticket : Atom, ITicket
    {
        string description;
        string holderName;
        string holderEmail;
        string imageId;
        /// <summary>
        /// All three flags start false, so a new ticket is neither voided, drawn nor a prize until
        /// set.
        /// </summary>
        bool voided;
        bool drawn;
        bool prize;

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

        public string HolderName
        {
            get
            {
                return holderName;
            }
            set
            {
                holderName = value;
            }
        }

        public bool Voided
        {
            get
            {
                return voided;
            }
            set
            {
                voided = value;
            }
        }

        public bool Drawn
        {
            get
            {
                return drawn;
            }
            set
            {
                drawn = value;
            }
        }

        public string ImageId
        {
            get
            {
                return imageId;
            }
            set
            {
                imageId = value;
            }
        }

        public string HolderEmail
        {
            get
            {
                return holderEmail;
            }
            set
            {
                holderEmail = value;
            }
        }

        public bool Prize { get => prize; set => prize = value; }
    }
}
