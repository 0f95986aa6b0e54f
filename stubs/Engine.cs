// Stand-in for the Unity engine (namespace UnityEngine): a plain scene of objects and components
// that lets the scripts run outside Unity. Nothing is drawn; only the members that src/, the
// example and the tests use are here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Базовый объект движка
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Имя объекта
        /// </summary>
        public string name { get; set; }
    }

    /// <summary>
    /// Объект сцены со своими компонентами
    /// </summary>
    public class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Создание объекта сцены с именем
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Положение объекта в иерархии
        /// </summary>
        public Transform transform { get; }

        /// <summary>
        /// Добавить компонент
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Первый компонент данного типа или null
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Первый созданный объект с этим именем или null
        /// </summary>
        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(y => y.name == name);
        }

        /// <summary>
        /// Вызвать метод с этим именем (закрытый тоже) у каждого MonoBehaviour объекта
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, null);
            }
        }
    }

    /// <summary>
    /// Компонент объекта сцены
    /// </summary>
    public class Component : Object
    {
        /// <summary>
        /// Объект, которому принадлежит компонент
        /// </summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Положение объекта в иерархии
        /// </summary>
        public Transform transform => gameObject.transform;

        /// <summary>
        /// Компонент данного типа того же объекта
        /// </summary>
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Родитель, дети и поворот объекта
    /// </summary>
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parent;

        /// <summary>
        /// Углы Эйлера в градусах
        /// </summary>
        public Vector3 eulerAngles;

        /// <summary>
        /// Число детей
        /// </summary>
        public int childCount => children.Count;

        /// <summary>
        /// Сменить родителя
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        /// <summary>
        /// Ребёнок по индексу
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Повернуть на углы Эйлера
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles += eulers;
        }
    }

    /// <summary>
    /// Скрипт объекта сцены
    /// </summary>
    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// Отрисовщик элемента интерфейса
    /// </summary>
    public class CanvasRenderer : Component
    {
    }

    /// <summary>
    /// Цвет RGBA
    /// </summary>
    public struct Color
    {
        /// <summary>
        /// Составляющие цвета
        /// </summary>
        public float r, g, b, a;

        /// <summary>
        /// Равенство цветов
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;

        /// <summary>
        /// Неравенство цветов
        /// </summary>
        public static bool operator !=(Color x, Color y) => !(x == y);

        /// <summary>
        /// Равенство с объектом
        /// </summary>
        public override bool Equals(object other) => other is Color color && this == color;

        /// <summary>
        /// Хэш цвета
        /// </summary>
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    /// <summary>
    /// Вектор из трёх чисел
    /// </summary>
    public struct Vector3
    {
        /// <summary>
        /// Составляющие вектора
        /// </summary>
        public float x, y, z;

        /// <summary>
        /// Ось Z
        /// </summary>
        public static Vector3 forward => new Vector3 { z = 1 };

        /// <summary>
        /// Умножение на число
        /// </summary>
        public static Vector3 operator *(Vector3 v, float d) => new Vector3 { x = v.x * d, y = v.y * d, z = v.z * d };

        /// <summary>
        /// Сложение векторов
        /// </summary>
        public static Vector3 operator +(Vector3 v, Vector3 w) => new Vector3 { x = v.x + w.x, y = v.y + w.y, z = v.z + w.z };
    }

    /// <summary>
    /// Время кадра
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Длительность кадра в секундах (задаёт хост)
        /// </summary>
        public static float deltaTime { get; set; }
    }

    /// <summary>
    /// Журнал
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Записать строку в стандартный вывод
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Встроенные ресурсы
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Встроенный ресурс по пути
        /// </summary>
        public static T GetBuiltinResource<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    /// <summary>
    /// Шрифт
    /// </summary>
    public class Font : Object
    {
    }

    /// <summary>
    /// Выравнивание текста
    /// </summary>
    public enum TextAnchor
    {
        MiddleCenter
    }

    /// <summary>
    /// Отступы
    /// </summary>
    public class RectOffset
    {
        /// <summary>
        /// Отступы слева, справа, сверху и снизу
        /// </summary>
        public int left, right, top, bottom;
    }
}
