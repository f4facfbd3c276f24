// Stand-in for the CRM host namespace that 010's ServiceHelper imports and uses no type of: declaring it lets the import resolve.
namespace Act.Framework.Global { }
