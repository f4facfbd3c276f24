using System;
using Act.Outlook.API.Domain;

namespace Act.Outlook.API.Services.Integration
{

  /// <summary>
  /// Event args for the item added event.
  /// </summary>
  public class ItemAddedEventArgs
  {
    /// <summary>
    /// Gets or sets the type of the item.
    /// </summary>
    /// <value>
    /// The type of the item.
    /// </value>
    public string ItemType { get; set; }


    /// <summary>
    /// Gets or sets the item identifier.
    /// </summary>
    /// <value>
    /// The item identifier.
    /// </value>
    public string ItemId { get; set; }


    /// <summary>
    /// Initializes a new instance of the <see cref="ItemAddedEventArgs"/> class.
    /// </summary>
    public ItemAddedEventArgs() { }


    /// <summary>
    /// Initializes a new instance of the <see cref="ItemAddedEventArgs"/> class.
    /// </summary>
    /// <param name="itemType">Type of the item.</param>
    public ItemAddedEventArgs(string itemType) : this(itemType, string.Empty) { }


    /// <summary>
    /// Initializes a new instance of the <see cref="ItemAddedEventArgs"/> class.
    /// </summary>
    /// <param name="itemType">Type of the item.</param>
    /// <param name="itemId">The item identifier.</param>
    public ItemAddedEventArgs(string itemType, string itemId)
    {
      // Both values are stored as given, with no check for null or empty.
      ItemType = itemType;
      ItemId   = itemId;
    }
  }
}
