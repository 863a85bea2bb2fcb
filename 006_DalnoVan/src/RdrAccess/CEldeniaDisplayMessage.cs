namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    public class CEldeniaDisplayMessage : CEldeniaCmdData
    {
        protected ELDENIA_DISPLAY_MESSAGE s;

        /// <summary>
        /// Performs no checks.
        /// </summary>
        public void Verify()
        {
        }
    }
}
