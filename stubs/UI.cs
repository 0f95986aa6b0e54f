// Stand-in for Unity's UI (namespace UnityEngine.UI): components that only hold what the scripts
// set on them. Nothing is drawn or laid out.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Картинка
    /// </summary>
    public class Image : MonoBehaviour
    {
        /// <summary>
        /// Цвет картинки
        /// </summary>
        public Color color;
    }

    /// <summary>
    /// Текст
    /// </summary>
    public class Text : MonoBehaviour
    {
        /// <summary>
        /// Строка текста
        /// </summary>
        public string text;

        /// <summary>
        /// Шрифт
        /// </summary>
        public Font font;

        /// <summary>
        /// Размер шрифта
        /// </summary>
        public int fontSize;

        /// <summary>
        /// Выравнивание
        /// </summary>
        public TextAnchor alignment;

        /// <summary>
        /// Перенос по горизонтали
        /// </summary>
        public HorizontalWrapMode horizontalOverflow;

        /// <summary>
        /// Перенос по вертикали
        /// </summary>
        public VerticalWrapMode verticalOverflow;

        /// <summary>
        /// Цвет текста
        /// </summary>
        public Color color;
    }

    /// <summary>
    /// Кнопка
    /// </summary>
    public class Button : MonoBehaviour
    {
        /// <summary>
        /// Событие нажатия
        /// </summary>
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Элемент раскладки
    /// </summary>
    public class LayoutElement : MonoBehaviour
    {
    }

    /// <summary>
    /// Горизонтальная раскладка детей
    /// </summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        /// <summary>
        /// Отступы
        /// </summary>
        public RectOffset padding = new RectOffset();

        /// <summary>
        /// Промежуток между детьми
        /// </summary>
        public float spacing;

        /// <summary>
        /// Выравнивание детей
        /// </summary>
        public TextAnchor childAlignment;

        /// <summary>
        /// Управление размерами детей
        /// </summary>
        public bool childControlHeight, childControlWidth, childForceExpandHeight, childForceExpandWidth;
    }

    /// <summary>
    /// Перенос текста по горизонтали
    /// </summary>
    public enum HorizontalWrapMode
    {
        Overflow
    }

    /// <summary>
    /// Перенос текста по вертикали
    /// </summary>
    public enum VerticalWrapMode
    {
        Overflow
    }
}
