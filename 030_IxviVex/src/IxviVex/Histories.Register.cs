namespace IxviVex
{
    public partial class Histories
    {
        /// <summary>
        /// Called first by the constructor. The files give nothing for it to register, so it does nothing.
        /// </summary>
        private void Register()
        {
        }
    }
}
