/*
 * Holds widget and event details in public fields, with no logic of its own.
 */
using System;

namespace SOLRELIO.Infrastructure
{
    public class WidgetInfo
    {
        public string WidgetName;
        public string EventName;
        public Object ObjectNode;
        public string ObjectInfo;

        public PublishType PublishOwner;
    }
}
