namespace ObleRel.Client
{
    /// <summary>
    /// User-facing messages are in French. Constants with {0} are format strings that take the type
    /// name through string.Format.
    /// </summary>
    public static class Message
    {
        #region Constants

        /// <summary>
        /// Bloc de texte rajouté dans le geocarton et sans bloc de texte de type légende ou crédit associés
        /// </summary>
        public const string GEOCARTON_ERROR_NEW_BLOC = "Les blocs de texte rajoutés ne sont pas liés à un bloc de texte déjà existant, ou ne sont pas de type légende ou crédit";

        /// <summary>
        /// Impossible de mettre les images sur le type demandé ({0})
        /// </summary>
        public const string ATTACHMENT_IMAGE_ERROR = "Impossible de rattacher le type {0} aux images";

        /// <summary>
        /// Impossible de mettre les tableaux sur le type demandé ({0})
        /// </summary>
        public const string ATTACHMENT_TABLE_ERROR = "Impossible de rattacher le type {0} aux tableaux";

        /// <summary>
        /// Impossible d'extraire les modules de la page modèle
        /// </summary>
        public const string PAGETEMPLATE_INDD_EXTRACT_ERROR = "Impossible d'extraire les modules de la page modèle";

        /// <summary>
        /// Impossible d'analyser les modules de la page modèle
        /// </summary>
        public const string PAGETEMPLATE_INDD_ANALYSE_ERROR = "Impossible d'annalyser les modules de la page modèle";

        #endregion
    }
}
