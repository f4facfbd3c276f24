namespace Act.Framework.DirectoryServices.ComponentModel
{
    /// <summary>
    /// The Group Object Definition
    /// </summary>
    public class GroupObjectDefinition
    {
        /// <summary>
        /// The server constant
        /// </summary>
        public const int SERVER = 1;

        /// <summary>
        /// The database constant
        /// </summary>
        public const int DATABASE = 2;

        /// <summary>
        /// The role constant
        /// </summary>
        public const int ROLE = 3;

        /// <summary>
        /// The permission constant
        /// </summary>
        public const int PERMISSION = 4;
    }
}
