/*
 * Looks up named definitions in sections of the inherited configuration: widget definitions,
 * navigation menu groups, alert groups and DTM alert groups. Each lookup gets a section by a fixed
 * key, asks it for the element by name and casts with as, so a missing section, a missing element
 * or an element of another type all yield null. The widget and menu lookups catch exceptions from
 * the element lookup, assert in debug builds, log and return null; the alert lookups let
 * exceptions reach the caller.
 */
using SOLRELIO.Common;
using System;

namespace SOLRELIO.Client
{
    public class DeviceConfiguration : Configuration.Configuration
    {
        /// <summary>
        /// Section keys passed to GetSection; the DTM alert key is written inline in
        /// GetDTMAlertGroup instead.
        /// </summary>
        private string _WidgetSection = "widgetSection";
        private string _NavigationSection = "navigationSection";
        private string ALERT_SECTION="alertSection";
        public WidgetDefinition GetWidgetDefinition(string name)
        {
            SOLRELIO.Configuration.Section section = GetSection(_WidgetSection);
            WidgetDefinition widgetDefinition = null;
            try
            {
                if (section != null)
                {
                    widgetDefinition = section.GetElement(name) as WidgetDefinition;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message);
                Log.Error("Error while loading the widget " + name, e);
            }
            return widgetDefinition;
        }

        public AlertGroupDefinition GetAlertGroup(string name)
        {
            SOLRELIO.Configuration.Section section = GetSection(ALERT_SECTION);
            if (section != null)
            {
                return section.GetElement(name) as AlertGroupDefinition;
            }
            else
                return null;
        }
        public DTMAlertGroupDefinition GetDTMAlertGroup(string name)
        {
            SOLRELIO.Configuration.Section section = GetSection("dtmAlertSection");
            if (section != null)
            {
                return section.GetElement(name) as DTMAlertGroupDefinition;
            }
            else
                return null;
        }


        /// <summary>
        /// Without an argument this returns the group stored as MainMenuGroup.
        /// </summary>
        public MenuGroupDefinition GetMenuGroupDefinition(string name = "MainMenuGroup")
        {
            SOLRELIO.Configuration.Section section = GetSection(_NavigationSection);
            MenuGroupDefinition menuGroupDefinition = null;
            try
            {
                if (section != null)
                {
                    menuGroupDefinition = section.GetElement(name) as MenuGroupDefinition;
                   
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message);
                Log.Error("Error while loading the Navigation Section " + name, e);
            }
            return menuGroupDefinition;
        }

        /// <summary>
        /// Adds no cleanup of its own and only forwards to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
