// The add-in's domain namespace, which Services/Integration/ItemAddedEventArgs.cs imports; none of its types are used there.
namespace Act.Outlook.API.Domain { }
