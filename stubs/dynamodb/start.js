// DynamoDB stand-in: starts dynalite (a real DynamoDB implementation, in memory) on 127.0.0.1 and
// creates the game's "RankedMaps" table (hash key Id). Port from DYNAMODB_PORT (default 8000).
const http = require('http');
const dynalite = require('dynalite');

const port = Number(process.env.DYNAMODB_PORT || 8000);
const server = dynalite({ createTableMs: 0, deleteTableMs: 0, updateTableMs: 0 });

function call(target, body) {
  return new Promise((resolve, reject) => {
    const data = JSON.stringify(body);
    const req = http.request({
      host: '127.0.0.1', port, method: 'POST', path: '/',
      headers: {
        'Content-Type': 'application/x-amz-json-1.0',
        'X-Amz-Target': 'DynamoDB_20120810.' + target,
        'Authorization': 'AWS4-HMAC-SHA256 Credential=local/20200101/local/dynamodb/aws4_request, SignedHeaders=host, Signature=0',
        'X-Amz-Date': '20200101T000000Z',
        'Content-Length': Buffer.byteLength(data)
      }
    }, res => {
      let text = '';
      res.on('data', c => text += c);
      res.on('end', () => res.statusCode === 200 ? resolve(text) : reject(new Error(text)));
    });
    req.on('error', reject);
    req.end(data);
  });
}

server.listen(port, '127.0.0.1', async err => {
  if (err) throw err;
  await call('CreateTable', {
    TableName: 'RankedMaps',
    AttributeDefinitions: [{ AttributeName: 'Id', AttributeType: 'S' }],
    KeySchema: [{ AttributeName: 'Id', KeyType: 'HASH' }],
    ProvisionedThroughput: { ReadCapacityUnits: 5, WriteCapacityUnits: 5 }
  });
  console.log('dynamodb stand-in listening on 127.0.0.1:' + port);
});
