// Stand-in for the namespaces that 033's files import and use no type of: declaring them lets the imports resolve.
namespace DevExpress.Web.CodeParser { }
namespace DevExpress.Web.Css { }
