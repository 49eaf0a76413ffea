-- Schema of SLAssinaWEB.sqlite, the database under the install folder ("Caminho Inst").
-- The start script creates it from this file when it is absent.
CREATE TABLE IF NOT EXISTS login (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    chave TEXT NOT NULL,
    senha TEXT,
    nome TEXT
);

CREATE TABLE IF NOT EXISTS config (
    id INTEGER PRIMARY KEY,
    usar_proxy BOOLEAN, proxy_url TEXT, proxy_porta INTEGER, proxy_autenticacao BOOLEAN,
    proxy_aut_integrada_win BOOLEAN, proxy_usuario TEXT, proxy_senha TEXT,
    usa_ctempo BOOLEAN, ctempo_ssl BOOLEAN, ctempo_url TEXT, ctempo_porta INTEGER,
    ctempo_autenticado BOOLEAN, ctempo_usuario TEXT, ctempo_senha TEXT,
    ass_visivel BOOLEAN, ass_pagina INTEGER, ass_motivo TEXT, ass_local TEXT, ass_personalizada BOOLEAN,
    ass_posx INTEGER, ass_posy INTEGER, ass_largura INTEGER, ass_altura INTEGER,
    certificar_doc BOOLEAN, seleciona_certificado BOOLEAN, tipo_certificado TEXT, nome_certificado TEXT,
    ass_fonte1 REAL, ass_fonte2 REAL, ass_fonte3 REAL, ass_fonte4 REAL,
    ass_custom TEXT, ass_custom_fields TEXT
);

CREATE TABLE IF NOT EXISTS log (
    sequencia INTEGER PRIMARY KEY AUTOINCREMENT,
    id INTEGER NOT NULL,
    data TEXT NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%S', 'now', 'localtime')),
    certificado TEXT,
    arquivo TEXT,
    tipo TEXT,
    erro TEXT
);

CREATE TABLE IF NOT EXISTS doc (
    cliente TEXT NOT NULL,
    numguia TEXT,
    iddoc INTEGER NOT NULL,
    servico TEXT,
    documento TEXT,
    titulo TEXT,
    data_inclusao TEXT,
    situacao TEXT,
    url TEXT,
    formatacao TEXT,
    mostracabrodape TEXT,
    PRIMARY KEY (cliente, iddoc)
);
