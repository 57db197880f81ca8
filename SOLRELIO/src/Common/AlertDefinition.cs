/*
 * Declares two serializable alert definition types that add no members and take everything from
 * their base classes.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using SOLRELIO.Common;
using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class AlertConditionsDefinition : ElementDefinition
    {
    }

    [Serializable]
    public class AlertConditionDefinition : AlertDefinition
    {
    }
}
