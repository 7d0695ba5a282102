namespace SyreVan.Deployment.Model.Utils
{
    public static class Md5Helper
    {
        private static readonly string[] Units = { "bytes", "KB", "MB", "GB", "TB" };

        /// <summary>A size in bytes for people to read, such as "1.5 MB"; from 1000 on the next unit is used, so the number keeps three digits.</summary>
        public static string ToSize(long bytes, string format = "{0:G3} {1}")
        {
            double size = bytes;
            var unit = 0;
            while (size >= 1000 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return string.Format(format, size, Units[unit]);
        }
    }
}
