/*
 * Describes one pop-up message for PushForm. Build sets the link action, then chained setters fill
 * in the icon, the title, the content and the link text and colours, each returning the same
 * instance. The values can be read only inside the assembly. Unset fields keep their defaults:
 * empty strings, no icon, a black title and a blue link.
 */
using System;
using System.Drawing;

namespace CYSANIX.SimplePush
{
    // Содержимое всплывающего сообщения
    public class ItemPush
    {
        internal Action LinkAction { get; private set; }
        internal Image Icon { get; private set; }
        internal string Title { get; private set; } = string.Empty;
        internal Color TitleColor { get; private set; } = Color.Black;
        internal string Content { get; private set; } = string.Empty;
        internal string LinkTitle { get; private set; } = string.Empty;
        internal Color LinkColor { get; private set; } = Color.Blue;

        // linkAction - действие по ссылке; null - сообщение без ссылки
        public static ItemPush Build(Action linkAction)
        {
            // A null action makes PushForm leave out the link, so the link title and link colour
            // are then unused.
            return new ItemPush { LinkAction = linkAction };
        }

        public ItemPush SetIcon(Image icon)
        {
            Icon = icon;
            return this;
        }

        public ItemPush SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public ItemPush SetTitleColor(Color color)
        {
            TitleColor = color;
            return this;
        }

        public ItemPush SetContent(string content)
        {
            Content = content;
            return this;
        }

        public ItemPush SetLinkTitle(string title)
        {
            LinkTitle = title;
            return this;
        }

        public ItemPush SetLinkColor(Color color)
        {
            LinkColor = color;
            return this;
        }
    }
}
