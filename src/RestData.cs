namespace OutlookAddIn2
{
    /// <summary>
    /// Результат запроса: состояние, текст ответа или ошибки и разобранный объект.
    /// </summary>
    public class RestData
    {
        public RestStateType State { get; set; }
        public string Answer { get; set; }
        public object Object { get; set; }

        public bool IsAnswerRestGood()
        {
            return State == RestStateType.Good;
        }
    }

    /// <summary>
    /// Status = true, если запрос не удался.
    /// </summary>
    public class ErrorRestRoot
    {
        public bool Status { get; set; }
    }
}
