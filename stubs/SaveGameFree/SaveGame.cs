// Stand-in for the SaveGameFree save system (SaveGame): a small working replacement. Each identifier
// is one file in Application.persistentDataPath, written by the Serializer and, when Encode is true,
// encrypted with EncodePassword (AES-GCM, key derived by PBKDF2 with a random salt kept in the file).
// A file that cannot be read (missing, another password, another type) loads as the default value.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BayatGames.SaveGameFree.Serializers;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        public static bool Encode;
        public static string EncodePassword = "";
        public static bool LogError;
        public static ISaveGameSerializer Serializer = new SaveGameBinarySerializer();

        const int SaltSize = 16, NonceSize = 12, TagSize = 16, KeySize = 32, Iterations = 1000;

        static string PathOf(string identifier)
        {
            if (string.IsNullOrEmpty(Application.persistentDataPath))
                throw new InvalidOperationException("SaveGame: Application.persistentDataPath is not set");
            return Path.Combine(Application.persistentDataPath, identifier);
        }

        public static void Save<T>(string identifier, T obj)
        {
            var stream = new MemoryStream();
            Serializer.Serialize(obj, stream);
            byte[] data = stream.ToArray();
            if (Encode)
                data = Encrypt(data, EncodePassword ?? "");
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(PathOf(identifier), data);
        }

        public static T Load<T>(string identifier)
        {
            return Load(identifier, default(T));
        }

        public static T Load<T>(string identifier, T defaultValue)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path))
                return defaultValue;
            try
            {
                byte[] data = File.ReadAllBytes(path);
                if (Encode)
                    data = Decrypt(data, EncodePassword ?? "");
                return Serializer.Deserialize<T>(new MemoryStream(data));
            }
            catch (Exception e)
            {
                if (LogError)
                    Debug.Log("SaveGame: cannot load \"" + identifier + "\": " + e.Message);
                return defaultValue;
            }
        }

        public static void DeleteAll()
        {
            if (!Directory.Exists(Application.persistentDataPath))
                return;
            foreach (string file in Directory.GetFiles(Application.persistentDataPath))
                File.Delete(file);
        }

        static byte[] DeriveKey(string password, byte[] salt)
        {
            return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, Iterations, HashAlgorithmName.SHA256, KeySize);
        }

        // File layout: salt | nonce | tag | ciphertext.
        static byte[] Encrypt(byte[] plain, string password)
        {
            byte[] result = new byte[SaltSize + NonceSize + TagSize + plain.Length];
            var salt = new Span<byte>(result, 0, SaltSize);
            var nonce = new Span<byte>(result, SaltSize, NonceSize);
            RandomNumberGenerator.Fill(salt);
            RandomNumberGenerator.Fill(nonce);
            using (var aes = new AesGcm(DeriveKey(password, salt.ToArray()), TagSize))
                aes.Encrypt(nonce, plain, new Span<byte>(result, SaltSize + NonceSize + TagSize, plain.Length),
                    new Span<byte>(result, SaltSize + NonceSize, TagSize));
            return result;
        }

        // Throws when the password differs (the tag does not match) or the file is not encrypted.
        static byte[] Decrypt(byte[] data, string password)
        {
            int head = SaltSize + NonceSize + TagSize;
            if (data.Length < head)
                throw new CryptographicException("not an encrypted save");
            byte[] plain = new byte[data.Length - head];
            using (var aes = new AesGcm(DeriveKey(password, data.AsSpan(0, SaltSize).ToArray()), TagSize))
                aes.Decrypt(data.AsSpan(SaltSize, NonceSize), data.AsSpan(head), data.AsSpan(SaltSize + NonceSize, TagSize), plain);
            return plain;
        }
    }
}
