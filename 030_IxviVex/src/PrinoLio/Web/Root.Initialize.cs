namespace PrinoLio.Web
{
    public partial class Root
    {
        /// <summary>
        /// Called by the constructor. The settings record has no defaults: every field stays null until it is set
        /// or read from a reply.
        /// </summary>
        private static void InitializeInstance(Root instance)
        {
        }
    }
}
