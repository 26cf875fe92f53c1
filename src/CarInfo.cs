namespace OutlookAddIn2
{
    // Машина пользователя из ответа сервера
    public class AvailableVehicle
    {
        public int id;
        public string plate;
        public string name;
    }

    // Элемент списка машин в FormCar
    public class CarInfo
    {
        public int id;
        public string plate;
        public string name;
    }
}
