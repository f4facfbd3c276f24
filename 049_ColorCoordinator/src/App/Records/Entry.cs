using System;
using System.Runtime.Serialization;

namespace App.Records
{
    /// <summary>
    /// One stored colour assignment: the user (Id), the user's name, the colour as an ARGB number (Score) and its
    /// text (Note). The form names the same values UserId, UserName, Argb and Text.
    /// </summary>
    [DataContract]
    public class Entry
    {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public int Score { get; set; }
        [DataMember] public string Note { get; set; }

        public Guid UserId { get => Id; set => Id = value; }
        public string UserName { get => Name; set => Name = value; }
        public int Argb { get => Score; set => Score = value; }
        public string Text { get => Note; set => Note = value; }
    }
}
