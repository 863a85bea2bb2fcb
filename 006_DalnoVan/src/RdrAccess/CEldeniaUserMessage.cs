namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    public class CEldeniaUserMessage : CEldeniaCmdData
    {
        protected ELDENIA_USER_MESSAGE s;

        /// <summary>
        /// Performs no checks.
        /// </summary>
        public void Verify()
        {
        }
    }
}
