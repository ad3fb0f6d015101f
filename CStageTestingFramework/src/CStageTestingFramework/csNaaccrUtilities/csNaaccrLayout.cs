namespace CStageTestingFramework.csNaaccrUtilities
{
    using CStageTestingFramework.csDllUtilities;

    /// <summary>
    ///     One fixed-width NAACCR record. Its fields are read and written by property name, from the
    ///     embedded layout naaccr_layout.xml, the same way as a managed data card.
    /// </summary>
    public class csNaaccrLayout : csManagedDataCard
    {
        public csNaaccrLayout()
        {
        }

        protected override void readXmlDoc()
        {
            string resourceName = "naaccr_layout.xml";
            System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            if (stream == null)
            {
                throw new System.IO.FileNotFoundException("Cannot find mappings file.", resourceName);
            }

            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.Load(stream);
            fillLayoutTable(document);
        }
    }
}
