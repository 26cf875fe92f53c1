namespace OutlookAddIn2
{
    /// <summary>
    /// Элемент словаря.
    /// По сути содержит имя, которое нужно для сопоставления разных форматов, например БиоТрек и ГЛОНАСС в плане назв. датчиков.
    /// </summary>
    public class DictionaryItem
    {
        /// <summary>
        /// То, что ищем.
        /// </summary>
        public string NAME = string.Empty;

        /// <summary>
        /// Имя на русском.
        /// </summary>
        public string RU = string.Empty;

        /// <summary>
        /// Имя на английском.
        /// </summary>
        public string ENG = string.Empty;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public DictionaryItem()
        { }
    }
}
