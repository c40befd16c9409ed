/*
 * Checks that every Bitmap-typed property of the program's internal resource class loads as a
 * Bitmap, and that there are exactly 26 of them.
 */
using System.Drawing;
using System.Reflection;
using Xunit;

namespace Tests.Small
{
    public class ElbeNiaResourcesTests
    {
        [Fact]
        public void EveryImageOfTheDesignerLoads()
        {
            // ElbeNia.Properties.Resources is internal: its getters are read by reflection.
            System.Type resources = typeof(ElbeNia._menuButtonclick).Assembly.GetType("ElbeNia.Properties.Resources", true);
            int images = 0;
            foreach (PropertyInfo property in resources.GetProperties(BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (property.PropertyType == typeof(Bitmap))
                {
                    Assert.IsType<Bitmap>(property.GetValue(null));
                    images++;
                }
            }
            // The fixed count fails when an image is added to or removed from the resources and
            // this number is left unchanged.
            Assert.Equal(26, images);
        }
    }
}
