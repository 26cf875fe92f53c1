namespace OutlookAddIn2.Properties
{
    internal sealed partial class Settings
    {
        // Mono сохраняет пустыми настройки, которые ещё берутся из значений по умолчанию и не
        // присваивались: перед сохранением присваиваем каждой её собственное значение
        public override void Save()
        {
            foreach (System.Configuration.SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }
    }
}
