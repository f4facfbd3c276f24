// Stand-in for the CRM web API contract of a pick list: its id, name and items.
using System.Collections.Generic;

namespace Act.WebAPI.Contracts
{
    public class PickList
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public ICollection<string> Items { get; set; } = new List<string>();
    }
}
