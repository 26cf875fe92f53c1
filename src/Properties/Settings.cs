namespace OutlookAddIn2.Properties
{
    internal sealed partial class Settings
    {
        // Mono сохраняет только уже прочитанные настройки, а остальные затирает пустыми:
        // перед сохранением читаем все
        public override void Save()
        {
            foreach (System.Configuration.SettingsProperty property in Properties)
            {
                var value = this[property.Name];
            }
            base.Save();
        }
    }
}
