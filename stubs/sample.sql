-- Sample settings for local runs and tests: interface 1 of store 1 points at the provider
-- stand-in (stubs/Program.cs) on 127.0.0.1:18380, with a test SM2 key pair and SM4 key that
-- scripts/run.sh also hands to the stand-in. VAL4 (the provider's public key) is left empty:
-- the stand-in does not sign its replies.
INSERT INTO POS_INTERFACE (FDBH, ID, NAME, APPKEY, APPSECRET, URL, VAL1, VAL2, VAL3, VAL4, VAL5, VAL6)
VALUES (1, 1, '银行聚合支付', 'test_app', '', 'http://127.0.0.1:18380/', '103881234560001', '',
        '96239af0a539a4ddc2634f019883edf730e51d0c70924f78f68ce9453577eb47', '', '测试商户',
        '64ed94e96ee52d90bd1e9b548af591e3')
ON CONFLICT DO NOTHING;

INSERT INTO SKT (SKTNO, ABC_TERMINAL) VALUES ('001', '10000001'), ('002', '10000002')
ON CONFLICT DO NOTHING;
