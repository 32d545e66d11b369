using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using BLL;
using CustomControls;
using System;
using System.IO;

namespace CTRL {
    public class UploadS3:iCommand {
        #region Propriedades
        string bucketName = "weltalor-nuvem";
        string filePath;

        public string Resultado {
            get {
                return resultado;
            }
        }

        public string Location {
            get {
                return location;
            }
        }

        public string FilePath {
            get {
                return filePath;
            }
        }
        #endregion

        #region Locais
        string key;
        string location;
        string resultado;
        #endregion
        public UploadS3(string filePath) {
            this.filePath = filePath;
            // The object key groups uploads by the logged-in user's document under a zips folder,
            // and keeps the file's own name. Uploading the same file name again overwrites the
            // earlier object.
            key = @"weltalor-local/" + Configuracao.objUser.Cpf_cli + @"/zips/" + Path.GetFileName(filePath);
        }
        public void UploadFile() {
            try {
                string accessKey = "YOUR_ACCESS_KEY";
                string secretKey = "YOUR_SECRET_KEY";
                // An S3-compatible endpoint is reached through ServiceURL, with the AWS SDK.
                var config = new AmazonS3Config { ServiceURL = "https://nyc3.digitaloceanspaces.com/" };
                // A storage set in Weltalor.ini (URL_S3=http://chave:segredo@host:porta/) is
                // reached instead, with its own keys, the bucket in the path and the file sent
                // whole (it keeps no aws-chunked body apart from its signatures).
                bool local = !string.IsNullOrEmpty(Configuracao.urlS3);
                if (local)
                {
                    Uri s3 = new Uri(Configuracao.urlS3);
                    string[] chaves = s3.UserInfo.Split(':');
                    accessKey = chaves[0];
                    secretKey = chaves[1];
                    config = new AmazonS3Config { ServiceURL = s3.Scheme + "://" + s3.Authority, ForcePathStyle = true };
                }

                var client = new AmazonS3Client(accessKey, secretKey, config);
                var request = new PutObjectRequest {
                    BucketName = bucketName,
                    ContentType = "application/ZIP",
                    CannedACL = S3CannedACL.Private,
                    Key = key,
                    FilePath = filePath,
                    UseChunkEncoding = !local
                };

                // The file is uploaded private, so it can only be reached through the pre-signed
                // link created next.
                PutObjectResponse response = client.PutObject(request);

                var requestUrl = new Amazon.S3.Model.GetPreSignedUrlRequest();
                requestUrl.BucketName = bucketName;
                requestUrl.Key = key;
                // The link takes the endpoint's scheme.
                requestUrl.Protocol = config.ServiceURL.StartsWith("https") ? Protocol.HTTPS : Protocol.HTTP;
                // The link is valid for 30 days from the local clock.
                requestUrl.Expires = DateTime.Now.AddDays(30);
                location = client.GetPreSignedURL(requestUrl);

                resultado = "Arquivo salvo na nuvem com sucesso!";
            } catch(Exception e) {
                // Any failure is logged and turned into a message, and location is cleared so
                // callers see no link.
                Log.Append("LOG", "zip-upload.txt", e);
                resultado = "Erro ao enviar arquivo para a nuvem: " + e.Message;
                location = null;
            }
        }

        /// <summary>
        /// For this command the "file path" returned to the caller is the download link, which is
        /// null after a failure.
        /// </summary>
        public string get_iCommand_FilePath() {
            return location;
        }

        public string get_iCommand_Mensagem() {
            return "Enviando arquivos para contabilidade\n\nSubindo arquivo zip para nuvem...";
        }

        public string get_iCommand_Resultado() {
            return resultado;
        }

        public bool get_iCommand_Wait() {
            return true;
        }
        public void set_iCommand_Execute() {
            UploadFile();
        }
    }
}
