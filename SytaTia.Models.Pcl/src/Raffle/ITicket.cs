/*
 * Internal contract for a raffle ticket: its text, holder, image id and the voided, drawn and
 * prize flags.
 */
namespace SytaTia.Models.Pcl.Raffle
{
    interface ITicket
    {
        string Description { get; set; }

        bool Drawn { get; set; }

        string HolderEmail { get; set; }

        string HolderName { get; set; }

        string ImageId { get; set; }

        bool Voided { get; set; }

        bool Prize { get; set; }
    }
}
