/*
 * Display form of a ticket that adds a full image address.
 */
namespace SytaTia.Models.Pcl.Raffle
{
    public class TicketViewModel
    {
        public TicketViewModel()
        {

        }
        /// <summary>
        /// Copies Id, Name, Description, Voided and Prize from the ticket and builds ImageUrl from
        /// appId, raffleId and imageFileName in that path order; holder data and Drawn are not
        /// copied.
        /// </summary>
        public TicketViewModel(Ticket t, string appId , string raffleId, string imageFileName)
        {
            this.Id = t.Id;
            this.Description = t.Description;
            this.Name = t.Name;
            this.ImageUrl = string.Format("https://api.example/Public_Data/{0}/Raffle/{1}/{2}", appId, raffleId, imageFileName);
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
