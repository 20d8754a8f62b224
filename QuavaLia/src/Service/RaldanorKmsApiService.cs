/*
 * Fetches KMS credentials from the service's API and uses them to encrypt and decrypt strings with
 * AWS KMS. GetKmsCredential returns the raw JSON. Encrypt and Decrypt take a RaldanorKmsCredential
 * with Key, Secret, Region and Alias, and each builds its own client through CreateConfig. Both
 * use RSAES_OAEP_SHA_256 with the alias as the key id. Text is encoded as UTF-8 and ciphertext
 * travels as base64, so Decrypt reverses Encrypt. Empty input returns an empty string without
 * contacting KMS.
 */
using Amazon.KeyManagementService;
using Amazon.KeyManagementService.Model;
using Amazon.Runtime;
using QuavaLia.Const;
using QuavaLia.Service.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;
using Amazon;

namespace QuavaLia.Service
{
    public class RaldanorKmsApiService
    {
        /// <summary>
        /// Fetches the KMS credentials for the signed-in user. Failures with a server response are
        /// rethrown as Exception with the server's JSON body.
        /// </summary>
        public JObject GetKmsCredential(string userAccessToken)
        {
            // The user's token goes only into the Authorization header. The log line below records
            // just the URL.
            HttpWebRequest webRequest = WebRequest.Create(APIConsts.RaldanorApiUrl + "/ysarang/kms") as HttpWebRequest;
            webRequest.ContentType = "application/json";
            webRequest.Method = "GET";
            webRequest.Headers.Add("Authorization", "Bearer " + userAccessToken);
            LogService.Instance.WriteLog("Call API : " + webRequest.RequestUri.AbsoluteUri);
            try
            {
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        return JObject.Parse(streamReader.ReadToEnd());
                    }
                }
            }
            catch (WebException webException)
            {
                if (webException.Response == null)
                {
                    LogService.Instance.WriteLog(webException.Message, webException);
                    throw;
                }
                string errorString = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                LogService.Instance.WriteLog(errorString, webException);
                throw new Exception(JsonConvert.SerializeObject(JObject.Parse(errorString)));
            }
        }

        /// <summary>
        /// The region's KMS, or the endpoint the KmsServiceUrl setting names.
        /// </summary>
        private static AmazonKeyManagementServiceConfig CreateConfig(RaldanorKmsCredential credential)
        {
            // AppSettings returns null when the key is absent, and null or empty selects the
            // regional endpoint. With a service URL set, AuthenticationRegion keeps request
            // signing on the credential's region.
            var serviceUrl = System.Configuration.ConfigurationManager.AppSettings["KmsServiceUrl"];
            return string.IsNullOrEmpty(serviceUrl)
                ? new AmazonKeyManagementServiceConfig { RegionEndpoint = RegionEndpoint.GetBySystemName(credential.Region) }
                : new AmazonKeyManagementServiceConfig { ServiceURL = serviceUrl, AuthenticationRegion = credential.Region };
        }

        /// <summary>
        /// 암호화 정보 복호화
        /// </summary>
        /// <param name="credential"></param>
        /// <param name="encryptedText"></param>
        /// <returns></returns>
        public string Decrypt(RaldanorKmsCredential credential, string encryptedText)
        {
            // Null or empty input gives an empty string, so an empty value round-trips through
            // Encrypt and Decrypt without any KMS call.
            if (string.IsNullOrEmpty(encryptedText))
            {
                return string.Empty;
            }

            // A new client is built on every call from the fetched key, secret and region.
            var client = new AmazonKeyManagementServiceClient(
                new BasicAWSCredentials(credential.Key, credential.Secret),
                CreateConfig(credential));
            // Text that is not valid base64 throws FormatException here, before any request is
            // sent.
            var encrypted = Convert.FromBase64String(encryptedText);
            // The algorithm must match the one used by Encrypt. With an asymmetric RSA key, KMS
            // needs the algorithm named on decrypt as well.
            var decryptRequest = new DecryptRequest()
            {
                KeyId = credential.Alias,
                EncryptionAlgorithm = Amazon.KeyManagementService.EncryptionAlgorithmSpec.RSAES_OAEP_SHA_256,
                CiphertextBlob = new MemoryStream(encrypted)
            }; 
            // Errors from KMS, such as a wrong alias or ciphertext from another key, propagate
            // uncaught to the caller.
            var result = client.Decrypt(decryptRequest); 

            // The bytes are decoded as UTF-8, which matches how Encrypt encodes them.
            return Encoding.UTF8.GetString(result.Plaintext.ToArray());
        }

        /// <summary>
        /// 암호화
        /// </summary>
        /// <param name="credential"></param>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public string Encrypt(RaldanorKmsCredential credential, string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return string.Empty;
            }
            var client = new AmazonKeyManagementServiceClient(
                new BasicAWSCredentials(credential.Key, credential.Secret),
                CreateConfig(credential));
            // OAEP with SHA-256 limits the plaintext by key size. With a 2048-bit key, for
            // example, the limit is 256 − 2·32 − 2 = 190 bytes, and multibyte characters use that
            // up faster.
            var plain = Encoding.UTF8.GetBytes(plainText);
            var encryptRequest = new EncryptRequest()
            {
                KeyId = credential.Alias,
                EncryptionAlgorithm = Amazon.KeyManagementService.EncryptionAlgorithmSpec.RSAES_OAEP_SHA_256,
                Plaintext = new MemoryStream(plain)
            };
            var result = client.Encrypt(encryptRequest);

            // With a 2048-bit key the ciphertext is 256 bytes, which base64 turns into 344
            // characters.
            return Convert.ToBase64String(result.CiphertextBlob.ToArray());
        }
    }
}
