using Act.Outlook.API.Services;
using Microsoft.Office.Interop.Outlook;

namespace DalviDor
{
    /// <summary>
    /// What an appointment's activity needs of it: the addresses of its recipients
    /// </summary>
    public class AppointmentData
    {
        public AppointmentData(AppointmentItem item)
        {
            foreach (Recipient recipient in item.Recipients)
            {
                if (!string.IsNullOrEmpty(recipient.Address))
                    Recipients.AddEmail(new RecipientInfo(recipient.Address, recipient.Name));
            }
        }

        public RecipientInfoList Recipients { get; } = new RecipientInfoList();
    }
}
