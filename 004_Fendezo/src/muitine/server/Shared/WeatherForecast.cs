/*
 * Holds a dated temperature and summary.
 */
namespace muitine.server.Shared
{
    public class WeatherForecast
    {
        public System.DateTime Date { get; set; }

        public int TemperatureC { get; set; }

        public string Summary { get; set; }

        /// <summary>
        /// Dividing by 0.5556 approximates multiplying by 1.8, then truncates, e.g. 20 °C gives 35
        /// and then 67.
        /// </summary>
        public int TemperatureF => 32 + (int)(TemperatureC / 0.5556);
    }
}
