/*
 * Fluent configuration of a PellelixInput: each method writes its setting straight onto the
 * wrapped parent object and returns the same builder, so calls can be chained and the effects show
 * on the parent at once. The browser methods all overwrite one shared BrowserStyle field, so the
 * last one called wins.
 */
using System;
using System.Collections;

namespace Pellelix.QuickIntegrationKit.Framework.Core {
    public class PellelixInputBuilder : IPellelixInput {
        readonly PellelixInput parent;
        public PellelixInputBuilder(PellelixInput parent) {
            this.parent = parent;
        }

        public IPellelixInput PasswordProtect() {
            parent.PasswordProtected = true;
            return this;
        }

        public IPellelixInput NotRequired() {
            parent.Optional = true;
            return this;
        }

        public IPellelixInput WithListBrowser(IEnumerable options) {
            parent.BrowserStyle = BrowserStyle.List;
            // Clearing first makes a repeated list call replace the earlier options instead of
            // appending; each item is stored as its ToString text, so a null item throws.
            parent.Options.Clear();
            foreach (object i in options) {
                parent.Options.Add(i.ToString());
            }
            return this;
        }
        public IPellelixInput WithListBrowser(params object[] options) {
            // The cast picks the IEnumerable overload; without it, an object array would bind back
            // to this params overload and recurse.
            return WithListBrowser((IEnumerable)options);
        }

        public IPellelixInput WithDefaultValue(object defaultValue) {
            // Null becomes an empty string and anything else its text, e.g. 5 is stored as "5".
            parent.DefaultValue = defaultValue == null ? String.Empty : defaultValue.ToString();
            return this;
        }

        public IPellelixInput WithEnumBrowser(Type enumType) {
            // Enum.GetNames throws for a non-enum type; the names are passed as the option array
            // itself.
            return WithListBrowser(Enum.GetNames(enumType));
        }

        /// <summary>
        /// Returns the concrete builder rather than the interface, which the one-line helpers below
        /// return as IPellelixInput.
        /// </summary>
        public PellelixInputBuilder WithBrowser(BrowserStyle browserStyle) {
            parent.BrowserStyle = browserStyle;
            return this;
        }

        public IPellelixInput WithBooleanBrowser() {
            return WithBrowser(BrowserStyle.Boolean);
        }

        public IPellelixInput WithComputerBrowser() {
            return WithBrowser(BrowserStyle.Computer);
        }

        public IPellelixInput WithDateTimeBrowser() {
            return WithBrowser(BrowserStyle.DateTime);
        }

        public IPellelixInput WithFileBrowser() {
            return WithBrowser(BrowserStyle.File);
        }

        public IPellelixInput WithFolderBrowser() {
            return WithBrowser(BrowserStyle.Folder);
        }
    }
}
