/*
 * Internal contract for a raffle ticket: text, holder, image id, and drawn, voided and prize
 * flags.
 */
using System;

namespace SytaTia.Models.Std.Raffle
{
    interface ITicket
    {
        String Description { get; set; }
        bool Drawn { get; set; }
        String HolderEmail { get; set; }
        String HolderName { get; set; }
        string ImageId { get; set; }
        bool Voided { get; set; }
        bool Prize { get; set; }
    }
}
