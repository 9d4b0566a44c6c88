/*
 * Stores a value together with its string form and compares the two on every read. If they no
 * longer match, the application quits. The constructor and setter always refresh both copies
 * together.
 */
using UnityEngine;
namespace GameBase.Core
{
    public struct EncryptValue<T>
    {
        private string _encryptValue;
        
        private T _rawValue;

        public EncryptValue(T t)
        {
            _rawValue = t;
            _encryptValue = _rawValue.ToString();
        }
        public T Value
        {
            get
            {
                // A default-constructed struct has a null string, so reads of it skip the
                // comparison.
                if (_encryptValue == null)
                {
                    return _rawValue;
                }

                if (_encryptValue != _rawValue.ToString())
                {
                    Application.Quit();
                }

                return _rawValue;
            }

            set
            {
                _rawValue = value;
                _encryptValue = _rawValue.ToString();
            }
        }
    }

}
