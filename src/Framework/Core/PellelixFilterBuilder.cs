/*
 * Configures the PellelixFilter it wraps through chained calls: each method writes browser style,
 * list options or relations onto that shared parent and returns the builder itself, so calls can
 * follow one another, and a later call overwrites a browser style set earlier.
 */
using System;
using System.Collections;

namespace Pellelix.QuickIntegrationKit.Framework.Core
{
    public class PellelixFilterBuilder : IPellelixFilter
    {
        private readonly PellelixFilter parent;

        public PellelixFilterBuilder(PellelixFilter parent)
        {
            this.parent = parent;
        }

        public IPellelixFilter WithDateTimeBrowser()
        {
            parent.BrowserStyle = BrowserStyle.DateTime;

            return this;
        }

        public IPellelixFilter WithBooleanBrowser()
        {
            parent.BrowserStyle = BrowserStyle.Boolean;

            return this;
        }

        public IPellelixFilter WithEnumBrowser(Type enumType)
        {
            // Member names become the list options; an enum with members Low and High yields the
            // options "Low" and "High".
            return WithListBrowser(Enum.GetNames(enumType));
        }

        public IPellelixFilter WithListBrowser(IEnumerable options)
        {
            // Clearing first makes each call replace earlier options rather than add to them.
            parent.Options.Clear();
            parent.BrowserStyle = BrowserStyle.List;
            foreach (var item in options)
            {
                parent.Options.Add(item.ToString());
            }

            return this;
        }

        public IPellelixFilter WithListBrowser(params object[] items)
        {
            // The cast selects the IEnumerable overload; without it this call would resolve to
            // itself and recurse.
            return WithListBrowser((IEnumerable)items);
        }

        public IPellelixFilter WithRelations(Relation relations)
        {
            parent.Relations = relations;

            return this;
        }

        internal IPellelixFilter WithBrowser(BrowserStyle browser)
        {
            parent.BrowserStyle = browser;

            return this;
        }
    }
}
