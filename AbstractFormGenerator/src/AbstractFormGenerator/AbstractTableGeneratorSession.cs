/*
 * Holds the values picked for one form. Each AbstractTableGeneratorListItem keeps a description, a
 * code and a display string, and AbstractTableGeneratorSession bundles the site, histology and
 * discriminator items with a schema number. Both types are set only through their constructors, so
 * their values never change afterwards.
 */
using System.Windows.Forms;
using System.Resources;
using AbstractFormGenerator;
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Layout;


namespace AbstractFormGenerator
{
    public class AbstractTableGeneratorListItem
    {
        private string gsDescription;
        private string gsCode;
        private string gsDisplay;

        /// <summary>
        /// The third argument is the text that GetDisplay and ToString return.
        /// </summary>
        public AbstractTableGeneratorListItem(string sDescription, string sCode, string gsDisplay)
        {
            this.gsDescription = sDescription;
            this.gsCode = sCode;
            this.gsDisplay = gsDisplay;
        }

        public string GetDescription()
        {
            return gsDescription;
        }

        public string GetCode()
        {
            return gsCode;
        }

        public string GetDisplay()
        {
            return gsDisplay;
        }

        /// <summary>
        /// Returning the display text means anything that formats the item as a string shows that
        /// text rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return gsDisplay;
        }

    }

    public class AbstractTableGeneratorSession
    {
        private AbstractTableGeneratorListItem goSiteItem;
        private AbstractTableGeneratorListItem goHistItem;
        private AbstractTableGeneratorListItem goDiscrimItem;
        private int giSchemaNum;

        /// <summary>
        /// AbstractFormGeneratorGrid.GenerateTable calls methods on the site, histology and
        /// discriminator items, so a session passed there needs all three set.
        /// </summary>
        public AbstractTableGeneratorSession(AbstractTableGeneratorListItem oSiteItem, AbstractTableGeneratorListItem oHistItem,
            AbstractTableGeneratorListItem oDiscrimItem, int iSchemaNum)
        {
            goSiteItem = oSiteItem;
            goHistItem = oHistItem;
            goDiscrimItem = oDiscrimItem;
            giSchemaNum = iSchemaNum;
        }

        public AbstractTableGeneratorListItem GetSiteItem()
        {
            return goSiteItem;
        }

        public AbstractTableGeneratorListItem GetHistItem()
        {
            return goHistItem;
        }

        public AbstractTableGeneratorListItem GetDiscrimItem()
        {
            return goDiscrimItem;
        }

        public int GetSchemaNum()
        {
            return giSchemaNum;
        }
    }

}
